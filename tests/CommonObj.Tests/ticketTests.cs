/*
 * Checks the purchase rules of checkTicket in CommonFunction, CommonFunction_main and
 * CommonFunction_test, and the six-digit rules of checkTicket_THAILAN. It also checks two Redis
 * lookups: whether a six-digit code is already taken, and whether a code is on the FIX_TICKET
 * list. Purchases are built by the buy helper from pairs of code and money.
 */
using CommonObj.common;
using CommonObj.lotoModel;
using Xunit;

namespace CommonObj.Tests
{
    public class ticketTests : redisFixture
    {
        private static buyTicketObj buy(string gameId, params string[] codeAndMoney)
        {
            // Arguments alternate code and money, and integer division drops a trailing unpaired
            // value; for example, 5 values make 2 tickets.
            var tickets = new ticketObj[codeAndMoney.Length / 2];
            for (int i = 0; i < tickets.Length; i++)
            {
                tickets[i] = new ticketObj { code = codeAndMoney[2 * i], money = codeAndMoney[2 * i + 1] };
            }
            return new buyTicketObj { gameId = gameId, ticket = tickets };
        }

        [Fact]
        public void checkTicketSumsTheMoneyOfAValidPurchase()
        {
            // A two-line purchase in game 3 is accepted with total 10 + 20 = 30. The one-line
            // purchase is refused by the _test and _main versions.
            Assert.True(CommonFunction.checkTicket(buy("3", "12", "10", "34", "20"), out long total));
            Assert.Equal(30, total);
            Assert.False(CommonFunction_test.checkTicket(buy("3", "12", "10"), out total));
            Assert.False(CommonFunction_main.checkTicket(buy("3", "12", "10"), out total));
        }

        /// <summary>
        /// Each row is a game id, one code, its money and the expected verdict. Games 7, 8 and 9
        /// accept 2, 4 and 3 digits. Games 4, 5 and 6 refuse the lengths shown. Game 2 and a
        /// non-numeric game are refused. A non-digit code, or money of 0 or "ten", is refused.
        /// </summary>
        [Theory]
        [InlineData("7", "12", "10", true)]
        [InlineData("4", "123", "10", false)]
        [InlineData("8", "1234", "10", true)]
        [InlineData("5", "123", "10", false)]
        [InlineData("9", "123", "10", true)]
        [InlineData("6", "12", "10", false)]
        [InlineData("2", "12", "10", false)]
        [InlineData("x", "12", "10", false)]
        [InlineData("7", "1a", "10", false)]
        [InlineData("7", "12", "0", false)]
        [InlineData("7", "12", "ten", false)]
        public void checkTicketRulesByGame(string gameId, string code, string money, bool valid)
        {
            // All three classes must give the same verdict for every row.
            Assert.Equal(valid, CommonFunction.checkTicket(buy(gameId, code, money), out _));
            Assert.Equal(valid, CommonFunction_main.checkTicket(buy(gameId, code, money), out _));
            Assert.Equal(valid, CommonFunction_test.checkTicket(buy(gameId, code, money), out _));
        }

        [Fact]
        public void checkTicketThailanWantsSixDistinctDigitsInGameOne()
        {
            Assert.True(CommonFunction.checkTicket_THAILAN(buy("1", "123456", "199", "654321", "199"), out _));
            // A purchase that repeats the same code is refused, and so are codes of 5 characters
            // or with a letter.
            Assert.False(CommonFunction.checkTicket_THAILAN(buy("1", "123456", "199", "123456", "199"), out _));
            Assert.False(CommonFunction.checkTicket_THAILAN(buy("1", "12345", "199"), out _));
            Assert.False(CommonFunction.checkTicket_THAILAN(buy("1", "12345a", "199"), out _));
            // A valid six-digit code is still refused outside game 1.
            Assert.False(CommonFunction.checkTicket_THAILAN(buy("3", "123456", "199"), out _));
        }

        [Fact]
        public void sixDigitCodeIsTakenWhenBasketOrRandomKeyHoldsIt()
        {
            // A code counts as taken when a TRANS_ basket in the user database holds it, or when
            // the unique-buy database has the key code_requestId.
            _redis.setByKey(_redis.DB_INDEX_DATA_USER, "TRANS_1", buy("1", "111111", "199").ToString());
            _redis.setByKey(_redis.DB_INDEX_DATA_TICKET_UNIQUE_BUY, "222222_r1", "1");

            Assert.True(CommonFunction.check_THAILAN_IS_BUY_CACHE(_redis, "111111", "r1"));
            Assert.True(CommonFunction.check_THAILAN_IS_BUY_CACHE(_redis, "222222", "r1"));
            // "222222_r1" does not match request r2, so the code is free for r2.
            Assert.False(CommonFunction.check_THAILAN_IS_BUY_CACHE(_redis, "222222", "r2"));
            Assert.False(CommonFunction.check_THAILAN_IS_BUY_CACHE(_redis, "333333", "r1"));
        }

        [Fact]
        public void fixTicketListTakesExactAndSuffixEntries()
        {
            // With no FIX_TICKET key, every code is accepted.
            Assert.True(CommonFunction.IsFixTicket(_redis, "999999"));

            // The list is split on commas. "123456" matches exactly, and "78" matches as the end
            // of "000078". Once the list exists, "999999" is refused.
            _redis.setByKey(_redis.DB_INDEX_PARAM_CAMPAIGN, "FIX_TICKET", "123456,78");
            Assert.True(CommonFunction.IsFixTicket(_redis, "123456"));
            Assert.True(CommonFunction.IsFixTicket(_redis, "000078"));
            Assert.False(CommonFunction.IsFixTicket(_redis, "999999"));
        }
    }
}
