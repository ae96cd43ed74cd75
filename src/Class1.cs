namespace CommonObj
{
    /// <summary>
    /// Has no members; nothing in the shown files refers to it.
    /// </summary>
    public class Class1
    {
    }
}
