using System;
using CommonObj.common;
using CommonObj.model;
using Xunit;

namespace CommonObj.Tests
{
    public class tokenTests : redisFixture
    {
        private TimeSpan tokenTtl(string token)
        {
            return _redis.redis.GetDatabase(_redis.DB_INDEX_TOKEN).KeyTimeToLive(token).Value;
        }

        [Fact]
        public void createdTokenPassesOnItsChannelAndItsExpiryIsSetAgain()
        {
            setParam("TOKEN_TIME_OUT", "100");
            tokenObj created = CommonFunction.createToken(_redis, "user1", "pass1", "WEB", "USER", "5091234567", "EU");
            Assert.InRange(tokenTtl(created.token).TotalSeconds, 90, 100);

            setParam("TOKEN_TIME_OUT", "1000");
            Assert.True(CommonFunction.checkToken("10.0.0.1", created.token, "WEB", _redis, _log));
            Assert.InRange(tokenTtl(created.token).TotalSeconds, 990, 1000);

            Assert.False(CommonFunction.checkToken("10.0.0.1", created.token, "USSD", _redis, _log));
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
            Assert.True(CommonFunction.setToken(_redis, first));

            Assert.False(CommonFunction.checkToken("", second.token, "WEB", _redis, _log));
            Assert.False(_redis.existsByKey(_redis.DB_INDEX_TOKEN, second.token));
        }

        [Fact]
        public void firstCheckAndDecryptUseTheTokensKey()
        {
            tokenObj created = CommonFunction.createToken(_redis, "user1", "pass1", "WEB", "USER", "1", "EU");
            Assert.Equal(created.key, CommonFunction.decryptToken(created.token, created.key, _log));
            Assert.Equal("", CommonFunction.decryptToken("", created.key, _log));

            Assert.True(CommonFunction.firstCheckToken(created, created.token, _log));
            Assert.False(CommonFunction.firstCheckToken(created, created.token.Substring(4), _log));
            // the overload without a log wants a text that decrypts to the token itself
            Assert.True(CommonFunction.firstCheckToken(created, CustomEncryption.Encrypt(created.token, created.key)));
            Assert.False(CommonFunction.firstCheckToken(created, created.token));
        }
    }
}
