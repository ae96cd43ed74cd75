/*
 * Checks the lookups that read settings records from Redis by their key layout: parameters,
 * blacklist entries, channels, terms and error-code messages. It also checks what each lookup
 * gives when its key is missing.
 */
using CommonObj.common;
using CommonObj.model;
using Xunit;

namespace CommonObj.Tests
{
    public class settingsTests : redisFixture
    {
        [Fact]
        public void readsSettingsFromTheirKeys()
        {
            setParam("CHARGE_BASIC_URL", "http://127.0.0.1:1/");
            // The blacklist key is BLACK_ + type + _ + id + _ + msisdn, so the lookup (SMS, "1",
            // 5091234567) finds it.
            _redis.setByKey(_redis.DB_INDEX_BLACKLIST, "BLACK_SMS_1_5091234567", new blacklistObj { msisdn = "5091234567" }.ToString());
            _redis.setByKey(_redis.DB_INDEX_PARAM_CAMPAIGN, "CHANNEL_WEB", new channelObj { code = "WEB", listIp = "*" }.ToString());
            _redis.setByKey(_redis.DB_INDEX_PARAM_CAMPAIGN, "TERM_1", new termObj { id = "42", status = "1" }.ToString());

            Assert.Equal("http://127.0.0.1:1/", CommonFunction.getParamObjFromRedis(_redis, "CHARGE_BASIC_URL", "CHARGE_BASIC_URL", "SYSTEM").values);
            // A missing parameter gives an object whose values is null, not a null object.
            Assert.Null(CommonFunction.getParamObjFromRedis(_redis, "MISSING", "MISSING", "SYSTEM").values);
            Assert.Equal("5091234567", CommonFunction.getBlackListFromRedis(_redis, "SMS", "1", "5091234567").msisdn);
            // A missing blacklist entry gives null itself.
            Assert.Null(CommonFunction.getBlackListFromRedis(_redis, "SMS", "1", "5090000000"));
            Assert.Equal("*", CommonFunction.getChannelObjFromRedis(_redis, "WEB").listIp);
            Assert.Equal("42", CommonFunction.getTermObjObjFromRedis(_redis, "1").id);
        }

        [Fact]
        public void errCodePicksItsMessageByLanguageOrChannel()
        {
            var web = new errCodeObj { msg0 = "m0", msg1 = "m1", msg2 = "m2", msg3 = "m3", msg4 = "m4", msg5 = "m5" };
            _redis.setByKey(_redis.DB_INDEX_PARAM_CAMPAIGN, "ERRCODE_WEB_7", web.ToString());
            _redis.setByKey(_redis.DB_INDEX_PARAM_CAMPAIGN, "ERRCODE_USSD_7", new errCodeObj { msg0 = "ussd" }.ToString());

            // With a language from 0 to 5, msg0 to msg5 comes from the WEB record even though USSD
            // is asked for; the USSD record holds only "ussd" in msg0.
            for (int language = 0; language <= 5; language++)
            {
                Assert.Equal("m" + language, CommonFunction.getErrCodeObjFromRedis(_redis, "USSD", "7", language.ToString()));
            }
            // A null or out-of-range language falls back to msg0 of the WEB record.
            Assert.Equal("m0", CommonFunction.getErrCodeObjFromRedis(_redis, "USSD", "7", null));
            Assert.Equal("m0", CommonFunction.getErrCodeObjFromRedis(_redis, "USSD", "7", "9"));
            // With no language argument, the channel's own record is used.
            Assert.Equal("ussd", CommonFunction.getErrCodeObjFromRedis(_redis, "USSD", "7"));
            // A code with no record gives "".
            Assert.Equal("", CommonFunction.getErrCodeObjFromRedis(_redis, "USSD", "8"));
        }
    }
}
