/*
 * Checks the JSON that ToString produces for several wire models, comparing whole strings so that
 * property names, order and left-out fields are all fixed.
 */
using CommonObj.lotoModel;
using CommonObj.model;
using Xunit;

namespace CommonObj.Tests
{
    public class wireTests
    {
        [Fact]
        public void jsonKeepsItsPropertyNamesAndLeavesNullsOut()
        {
            var list = new paramObjList { responseCode = "0", list = new[] { new paramObj { code = "A" } } };
            // The list member is written as paramObjList, and the paramObj fields left unset do
            // not appear.
            Assert.Equal("{\"paramObjList\":[{\"code\":\"A\"}],\"responseCode\":\"0\"}", list.ToString());

            Assert.Equal("{\"requestID\":\"r1\",\"responseCode\":\"0\"}", new mpsResponse { requestID = "r1", responseCode = "0" }.ToString());
            // mpsResponseEx writes requestId, spelled unlike mpsResponse's requestID.
            Assert.Equal("{\"requestId\":\"r1\"}", new mpsResponseEx { requestId = "r1" }.ToString());

            var search = new searchTicketResponse { rowOnPage = "10", termObj = new termObj { id = "3" } };
            Assert.Equal("{\"termObj\":{\"id\":\"3\"},\"rowOnPage\":\"10\"}", search.ToString());

            var buy = new buyTicketObj { gameId = "1", ticket = new ticketObj[0] };
            // An empty array is written as [] and kept.
            Assert.Equal("{\"gameId\":\"1\",\"ticket\":[]}", buy.ToString());
        }
    }
}
