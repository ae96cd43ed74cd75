using CommonObj.common;
using CommonObj.stubs;
using Xunit;

namespace CommonObj.Tests
{
    // The gateway URLs are settings, pointed here at the stand-in in stubs/ on 127.0.0.1.
    public class gatewayTests : redisFixture
    {
        /// <summary>
        /// The field is created for each test instance, so every test gets its own listeners and
        /// its own empty paid list.
        /// </summary>
        private readonly billingGateway _gateway = new billingGateway();

        public gatewayTests()
        {
            _gateway.start();
            string url = "http://127.0.0.1:" + _gateway.httpPort + "/";
            setParam("CHARGE_BASIC_URL", url + "gw");
            setParam("TOPUP_BASIC_URL", url + "gw");
            setParam("TOPUP_WALLET_URL", url + "wallet/topup");
            setParam("TOPUP_WALLET_CHECK_URL", url + "wallet/check");
            setParam("TOPUP_BASIC_WSCODE", "topup8585");
            setParam("MT_SHORT_CODE", "8585");
            setParam("CHARGE_BASIC_USER", "gwuser");
            setParam("CHARGE_BASIC_PASS", "gwpass");
            setParam("TOPUP_BASIC_USER", "gwuser");
            setParam("TOPUP_BASIC_PASS", "gwpass");
            setParam("TOPUP_WALLET_KEY_PRIVATE", "wallet-key");
            setParam("TOPUP_WALLET_PARTNER_CODE", "LOTO");
            setParam("TOPUP_WALLET_CONTEN_PAY", "prize");
            setParam("TOPUP_WALLET_CHECK_USER", "walletuser");
            setParam("TOPUP_WALLET_CHECK_PASS", "walletpass");
        }

        public override void Dispose()
        {
            _gateway.Dispose();
            base.Dispose();
        }

        [Fact]
        public void mpsChargesOnlyAPaidSubscriber()
        {
            string port = _gateway.mpsPort.ToString();
            // For MPS the number is marked paid with its 509 prefix, because this call sends the
            // number in full.
            _gateway.setPaid("5091111111", "LOTO", false);
            Assert.Equal("0", CommonFunction.chargeMPS_THAILAN(_redis, "r1", "5091111111", "199", "127.0.0.1", port, _log));
            Assert.Equal("1", CommonFunction.chargeMPS_THAILAN(_redis, "r2", "5092222222", "199", "127.0.0.1", port, _log));
            // getFreePort returns a port that was just released and has no listener, so the
            // connection is refused and the call is expected to give "-2".
            Assert.Equal("-2", CommonFunction.chargeMPS_THAILAN(_redis, "r3", "5091111111", "199", "127.0.0.1", billingGateway.getFreePort().ToString(), _log));
        }

        [Fact]
        public void chargeGwChargesOnlyAPaidSubscriber()
        {
            _gateway.setPaid("1111111", "LOTO", false);
            Assert.Equal("0", CommonFunction_main.chargeGW(_redis, "r1", "5091111111", "199", _log));
            Assert.Equal("1", CommonFunction_main.chargeGW(_redis, "r2", "5092222222", "199", _log));
        }

        [Fact]
        public void packageComesUpperCasedForTheNumberWithout509()
        {
            _gateway.setPaid("1111111", "vip_day", false);
            Assert.Equal("VIP_DAY", CommonFunction_main.chargeGWGetPackage(_redis, "r1", "5091111111", _log));
            Assert.Equal("UNKNOW", CommonFunction_main.chargeGWGetPackage(_redis, "r2", "5092222222", _log));
        }

        [Fact]
        public void topupBasicHandsBackTheGatewaysCodeAndText()
        {
            _gateway.setPaid("1111111", "LOTO", false);
            Assert.Equal("0", CommonFunction.topupBasicAcount(_redis, "r1", "5091111111", "500", out string transId, out string errCode, out string errMsg, _log));
            Assert.Equal("r1", transId);
            Assert.Equal("0", errCode);
            Assert.Equal("topped up 500.0 for 1111111 in NATCOMLOTTOr1", errMsg);

            CommonFunction_main.topupBasicAcount(_redis, "r2", "5092222222", "500", out transId, out errCode, out errMsg, _log);
            Assert.Equal("55", errCode);
            Assert.Equal("subscriber 2222222 not paid", errMsg);
        }

        [Fact]
        public void topupToWalletAdds509AndHandsBackTheWalletsAnswer()
        {
            _gateway.setPaid("5091111111", "LOTO", false);
            // The number is passed without 509 but was marked paid with it, so topupToWallet must
            // add the prefix before it sends.
            Assert.Equal("0", CommonFunction.topupToWallet(_redis, "r1", "1111111", "500", out _, out string errCode, out string errMsg, _log));
            Assert.Equal("0", errCode);
            Assert.Equal("topped up 500 for 5091111111", errMsg);

            CommonFunction_main.topupToWallet(_redis, "r2", "5092222222", "500", out _, out errCode, out errMsg, _log);
            Assert.Equal("55", errCode);
            Assert.Equal("subscriber 5092222222 not paid", errMsg);
        }

        [Fact]
        public void walletCheckTellsRegisteredLockedAndUnregistered()
        {
            _gateway.setPaid("5091111111", "LOTO", false);
            _gateway.setPaid("5093333333", "LOTO", true);
            Assert.Equal("1", CommonFunction.checkExistsWallet(_redis, "r1", "5091111111", _log));
            Assert.Equal("2", CommonFunction_main.checkExistsWallet(_redis, "r2", "5093333333", _log));
            Assert.Equal("3", CommonFunction.checkExistsWallet(_redis, "r3", "5092222222", _log));
        }

        [Fact]
        public void postsSayWhenTheyFail()
        {
            string url = "http://127.0.0.1:" + _gateway.httpPort + "/wallet";
            Assert.Equal("BadRequest", CommonFunction.SendPost(url, "{\"unknown\":1}", _log));
            Assert.Equal("BadRequest", CommonFunction_main.SendPost(url, "{\"unknown\":1}", _log));
            // Nothing listens on a freshly released port, so sendPostXML is expected to return "".
            Assert.Equal("", CommonFunction.sendPostXML("http://127.0.0.1:" + billingGateway.getFreePort() + "/", "300000", "<a/>"));
        }
    }
}
