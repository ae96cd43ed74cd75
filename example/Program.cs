/*
 * Runs a console walk-through against a Redis server: it takes host, port and password from the
 * arguments and returns 1 if the connection fails. It then writes a TOKEN_TIME_OUT setting under
 * the PARAM_code_group_channel key layout that the test fixture's setParam also uses. It creates a
 * token for a demo user on channel WEB and prints what checkToken answers for that token on WEB
 * and on USSD. Last, it checks one two-line ticket purchase and one purchase with a non-digit
 * code, prints both results, closes the connection and returns 0.
 */
using System;
using CommonObj.common;
using CommonObj.lotoModel;
using CommonObj.model;
using log4net;

namespace CommonObj.example
{
    /// <summary>
    /// Does a caller's part: connects to Redis, stores TOKEN_TIME_OUT, makes and checks a token,
    /// then checks two ticket purchases.
    /// Arguments: host port password (default 127.0.0.1 6379, no password).
    /// </summary>
    public class Program
    {
        public static int Main(string[] args)
        {
            string host = args.Length > 0 ? args[0] : "127.0.0.1";
            string port = args.Length > 1 ? args[1] : "6379";
            string pass = args.Length > 2 ? args[2] : "";
            ILog _log = LogManager.GetLogger(typeof(Program));

            var _redis = new redisConnection(host, port, pass);
            if (!_redis.connet())
            {
                Console.WriteLine("Cannot connect to Redis at " + host + ":" + port);
                return 1;
            }
            Console.WriteLine("Connected to Redis at " + host + ":" + port);

            var timeOut = new paramObj { code = "TOKEN_TIME_OUT", codeGroup = "TOKEN_TIME_OUT", channel = "SYSTEM", values = "600" };
            // The key joins code, codeGroup and channel with underscores after "PARAM_", so the
            // value is found under the same names that are put in the object.
            _redis.setByKey(_redis.DB_INDEX_PARAM_CAMPAIGN, "PARAM_TOKEN_TIME_OUT_TOKEN_TIME_OUT_SYSTEM", timeOut.ToString());

            tokenObj _token = CommonFunction.createToken(_redis, "demo", "demo-pass", "WEB", "USER", "5091234567", "EU");
            Console.WriteLine("Token for demo: " + _token.token);
            Console.WriteLine("Check on channel WEB: " + CommonFunction.checkToken("127.0.0.1", _token.token, "WEB", _redis, _log));
            // The token was made for WEB, so this line shows how a check on a different channel is
            // answered.
            Console.WriteLine("Check on channel USSD: " + CommonFunction.checkToken("127.0.0.1", _token.token, "USSD", _redis, _log));

            var valid = new buyTicketObj { gameId = "4", ticket = new[] { new ticketObj { code = "27", money = "50" }, new ticketObj { code = "81", money = "25" } } };
            var badCode = new buyTicketObj { gameId = "4", ticket = new[] { new ticketObj { code = "2a", money = "50" } } };
            long totalMoney;
            // On success totalMoney is the sum of the lines' money, 50 + 25 = 75 here; ticketTests
            // checks the same sum with 10 + 20 = 30.
            bool isValid = CommonFunction.checkTicket(valid, out totalMoney);
            Console.WriteLine("Ticket " + valid.ToString() + " valid: " + isValid + ", total money: " + totalMoney);
            // The same out variable is reused; its value after the failing call is not printed.
            isValid = CommonFunction.checkTicket(badCode, out totalMoney);
            Console.WriteLine("Ticket " + badCode.ToString() + " valid: " + isValid);

            _redis.close();
            return 0;
        }
    }
}
