/*
 * Runs tokens end to end against the Redis fixture: create them with a channel and owner data,
 * check them, store them again and delete them, reading their remaining lifetime straight from the
 * token database. Expiry follows the TOKEN_TIME_OUT parameter set through setParam, so each test
 * sets it before the call whose expiry it measures. The create and set calls are repeated on
 * CommonFunction, CommonFunction_main and CommonFunction_test to show they agree.
 */
using System;
using CommonObj.common;
using CommonObj.model;
using Xunit;

namespace CommonObj.Tests
{
    public class tokenTests : redisFixture
    {
        /// <summary>
        /// Returns the time left on a token key in the token database; Value throws if the key has
        /// no expiry, so a missing or non-expiring record fails the test here.
        /// </summary>
        private TimeSpan tokenTtl(string token)
        {
            return _redis.redis.GetDatabase(_redis.DB_INDEX_TOKEN).KeyTimeToLive(token).Value;
        }

        [Fact]
        public void createdTokenPassesOnItsChannelAndItsExpiryIsSetAgain()
        {
            setParam("TOKEN_TIME_OUT", "100");
            tokenObj created = CommonFunction.createToken(_redis, "user1", "pass1", "WEB", "USER", "5091234567", "EU");
            // The 90 to 100 window allows ten seconds between storing the key and reading it.
            Assert.InRange(tokenTtl(created.token).TotalSeconds, 90, 100);

            setParam("TOKEN_TIME_OUT", "1000");
            Assert.True(CommonFunction.checkToken("10.0.0.1", created.token, "WEB", _redis, _log));
            // A passing check renews the key with the current parameter, so raising it to 1000
            // after creation moves the lifetime into 990 to 1000.
            Assert.InRange(tokenTtl(created.token).TotalSeconds, 990, 1000);

            // The stored channel must match, so a token made for WEB fails when checked as USSD.
            Assert.False(CommonFunction.checkToken("10.0.0.1", created.token, "USSD", _redis, _log));
            // A fresh GUID has no record, so the check fails.
            Assert.False(CommonFunction.checkToken("10.0.0.1", CommonFunction.getGuiId(), "WEB", _redis, _log));

            Assert.True(CommonFunction.dellToken(_redis, created.token));
            Assert.False(CommonFunction.checkToken("10.0.0.1", created.token, "WEB", _redis, _log));
        }

        [Fact]
        public void outOverloadHandsOutTheStoredTokenObj()
        {
            setParam("TOKEN_TIME_OUT", "100");
            tokenObj created = CommonFunction.createToken(_redis, "user1", "pass1", "APP", "USER", "5091234567", "EU", new[] { "x" });
            Assert.True(CommonFunction.checkToken("", created.token, "APP", _redis, _log, out tokenObj stored));
            Assert.Equal("5091234567", stored.msisdn);
            Assert.Equal(created.key, stored.key);

            Assert.False(CommonFunction.checkToken("", created.token, "WEB", _redis, _log, out stored));
            // On failure the out value is null, not whatever record was read.
            Assert.Null(stored);
        }

        [Fact]
        public void tamperedTokenFailsAndItsRecordIsDeleted()
        {
            setParam("TOKEN_TIME_OUT", "100");
            tokenObj first = CommonFunction.createToken(_redis, "user1", "pass1", "WEB", "USER", "1", "EU");
            tokenObj second = CommonFunction.createToken(_redis, "user2", "pass2", "WEB", "USER", "2", "EU");
            // the record stored under second's token holds a key that does not decrypt it
            first.token = second.token;
            // setToken stores the record under its token field, which replaces second's record
            // with one holding first's key.
            Assert.True(CommonFunction.setToken(_redis, first));

            Assert.False(CommonFunction.checkToken("", second.token, "WEB", _redis, _log));
            // A failed decryption also removes the record.
            Assert.False(_redis.existsByKey(_redis.DB_INDEX_TOKEN, second.token));
        }

        [Fact]
        public void firstCheckAndDecryptUseTheTokensKey()
        {
            tokenObj created = CommonFunction.createToken(_redis, "user1", "pass1", "WEB", "USER", "1", "EU");
            Assert.Equal(created.key, CommonFunction.decryptToken(created.token, created.key, _log));
            // An empty token decrypts to an empty string.
            Assert.Equal("", CommonFunction.decryptToken("", created.key, _log));

            Assert.True(CommonFunction.firstCheckToken(created, created.token, _log));
            // Cutting the first four characters breaks decryption, so the check fails.
            Assert.False(CommonFunction.firstCheckToken(created, created.token.Substring(4), _log));
            // The overloads without a logger give the same results.
            Assert.True(CommonFunction.firstCheckToken(created, created.token));
            Assert.True(CommonFunction_main.firstCheckToken(created, created.token));
            Assert.True(CommonFunction_test.firstCheckToken(created, created.token));
            Assert.False(CommonFunction.firstCheckToken(created, created.token.Substring(4)));
        }

        [Fact]
        public void aMissingTimeOutKeepsTheDefaultAndOnePastSixteenBitsIsTaken()
        {
            // no TOKEN_TIME_OUT: every form stores the token for TOKEN_TIMEOUT_DEFAULT seconds
            tokenObj[] tokens = {
                CommonFunction.createToken(_redis, "user1", "pass1", "WEB", "USER", "1", "EU", null),
                CommonFunction_main.createToken(_redis, "user1", "pass1", "WEB", "USER", "1", "EU", null),
                CommonFunction_test.createToken(_redis, "user1", "pass1", "WEB", "USER", "1", "EU", null) };
            foreach (tokenObj t in tokens)
            {
                Assert.InRange(tokenTtl(t.token).TotalSeconds, _redis.TOKEN_TIMEOUT_DEFAULT - 10, _redis.TOKEN_TIMEOUT_DEFAULT);
                CommonFunction.dellToken(_redis, t.token);
            }
            // Stored again after deletion with no parameter set, the tokens get the default
            // lifetime again.
            CommonFunction.setToken(_redis, tokens[0]);
            CommonFunction_main.setToken(_redis, tokens[1]);
            CommonFunction_test.setToken(_redis, tokens[2]);
            foreach (tokenObj t in tokens)
            {
                Assert.InRange(tokenTtl(t.token).TotalSeconds, _redis.TOKEN_TIMEOUT_DEFAULT - 10, _redis.TOKEN_TIMEOUT_DEFAULT);
            }

            // 86400 is above 65535, the largest 16-bit value, yet the lifetime is set to it in
            // full.
            setParam("TOKEN_TIME_OUT", "86400");
            CommonFunction.setToken(_redis, tokens[0]);
            CommonFunction_main.setToken(_redis, tokens[1]);
            CommonFunction_test.setToken(_redis, tokens[2]);
            foreach (tokenObj t in tokens)
            {
                Assert.InRange(tokenTtl(t.token).TotalSeconds, 86390, 86400);
            }
            Assert.InRange(tokenTtl(CommonFunction.createToken(_redis, "user1", "pass1", "WEB", "USER", "1", "EU").token).TotalSeconds, 86390, 86400);
        }
    }
}
