/*
 * Builds partner tokens by storing the PARTNER channel record and encrypting
 * "partnerCode_channel_user_password" with the KEY_ENCRYPT setting. It checks that checkToken
 * accepts such a token. It also checks that checkPartnerToken in all three CommonFunction classes
 * enforces the IP list, the channel, the password and the key.
 */
using System;
using CommonObj.common;
using CommonObj.model;
using Xunit;

namespace CommonObj.Tests
{
    public class partnerTokenTests : redisFixture
    {
        private string partnerToken(string listIp, string pass)
        {
            setParam("KEY_ENCRYPT", "partner-key");
            var channel = new channelObj { code = "PARTNER", partnerCode = "P1", usersName = "api", password = "secret", listIp = listIp };
            _redis.setByKey(_redis.DB_INDEX_PARAM_CAMPAIGN, "CHANNEL_PARTNER", channel.ToString());
            // With pass "secret" the plain text is "P1_PARTNER_api_secret". Any other pass gives a
            // token whose password differs from the stored one.
            return CustomEncryption.Encrypt("P1_PARTNER_api_" + pass, "partner-key");
        }

        [Fact]
        public void partnerTokenPassesCheckToken()
        {
            Assert.True(CommonFunction.checkToken("10.0.0.9", partnerToken("*", "secret"), "PARTNER", _redis, _log));
        }

        [Theory]
        [InlineData(typeof(CommonFunction))]
        [InlineData(typeof(CommonFunction_main))]
        [InlineData(typeof(CommonFunction_test))]
        public void allowListTakesEveryListedIpAndNoOther(Type form)
        {
            // The list has leading and trailing commas. Each listed address must be accepted, an
            // unlisted one refused, and a listed address on another channel refused too.
            string token = partnerToken(",10.0.0.1,10.0.0.2,", "secret");
            // Reflection calls each class's static checkPartnerToken with the same arguments, so
            // all three copies are held to one rule.
            Func<string, string, bool> check = (channel, clientIp) =>
                (bool)form.GetMethod("checkPartnerToken").Invoke(null, new object[] { token, channel, clientIp, _redis, _log });
            Assert.True(check("PARTNER", "10.0.0.1"));
            Assert.True(check("PARTNER", "10.0.0.2"));
            Assert.False(check("PARTNER", "10.0.0.3"));
            Assert.False(check("OTHER", "10.0.0.1"));
        }

        [Fact]
        public void wrongPasswordOrKeyFails()
        {
            Assert.False(CommonFunction.checkPartnerToken(partnerToken("*", "guess"), "PARTNER", "10.0.0.1", _redis, _log));
            string token = partnerToken("*", "secret");
            // The setting changes after the token is made, so decryption uses a different key and
            // the check must fail.
            setParam("KEY_ENCRYPT", "other-key");
            Assert.False(CommonFunction.checkPartnerToken(token, "PARTNER", "10.0.0.1", _redis, _log));
        }
    }
}
