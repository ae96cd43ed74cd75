namespace CommonObj
{
    /// <summary>
    /// Has no members; nothing in the library refers to it.
    /// </summary>
    public class Class1
    {
    }
}
