using System;
using Newtonsoft.Json;
using CommonObj.model;

namespace CommonObj.lotoModel
{
    public class totalRevenueObj
    {
        [JsonProperty("stt")]
        public string stt { get; set; }
        [JsonProperty("date")]
        public string date { get; set; }
        [JsonProperty("totalUser")]
        public string totalUser { get; set; }
        [JsonProperty("totalTrans")]
        public string totalTrans { get; set; }
        [JsonProperty("totalTicket")]
        public string totalTicket { get; set; }
        [JsonProperty("totalMoney")]
        public string totalMoney { get; set; }
        [JsonProperty("totalWin")]
        public string totalWin { get; set; }
        [JsonProperty("moneyWin")]
        public string moneyWin { get; set; }
        [JsonProperty("profit")]
        public string profit { get; set; }

        public override string ToString()
        {
            return JsonConvert.SerializeObject(this);
        }
    }
    public class totalRevenueList : Response
    {
        [JsonProperty("list")]
        public totalRevenueObj[] list { get; set; }

        public override string ToString()
        {
            return JsonConvert.SerializeObject(this);
        }
    }

    public class detailPrizeObj
    {
        [JsonProperty("stt")]
        public string stt { get; set; }
        [JsonProperty("msisdn")]
        public string msisdn { get; set; }
        [JsonProperty("ticket")]
        public string ticket { get; set; }
        [JsonProperty("pack")]
        public string pack { get; set; }
        [JsonProperty("packId")]
        public string packId { get; set; }
        [JsonProperty("dateBuy")]
        public string dateBuy { get; set; }
        [JsonProperty("channel")]
        public string channel { get; set; }
        [JsonProperty("termId")]
        public string termId { get; set; }
        [JsonProperty("termDateStart")]
        public string termDateStart { get; set; }
        [JsonProperty("termDateEnd")]
        public string termDateEnd { get; set; }
        [JsonProperty("termDateRandom")]
        public string termDateRandom { get; set; }
        [JsonProperty("dateWin")]
        public string dateWin { get; set; }
        [JsonProperty("prizeCode")]
        public string prizeCode { get; set; }
        [JsonProperty("prizeName")]
        public string prizeName { get; set; }
        [JsonProperty("prizeMoney")]
        public string prizeMoney { get; set; }
        [JsonProperty("reuslt")]
        public string reuslt { get; set; }
        [JsonProperty("dateSendEvoucher")]
        public string dateSendEvoucher { get; set; }
        [JsonProperty("status")]
        public string status { get; set; }
        [JsonProperty("evoucher")]
        public string evoucher { get; set; }
        [JsonProperty("expireDate")]
        public string expireDate { get; set; }
        [JsonProperty("mt")]
        public string mt { get; set; }

        public override string ToString()
        {
            return JsonConvert.SerializeObject(this);
        }
    }
    public class detailPrizeList : Response
    {
        [JsonProperty("list")]
        public detailPrizeObj[] list { get; set; }

        public override string ToString()
        {
            return JsonConvert.SerializeObject(this);
        }
    }

    public class totalPrizeObj
    {
        [JsonProperty("stt")]
        public string stt { get; set; }
        [JsonProperty("prizeName")]
        public string prizeName { get; set; }
        [JsonProperty("totalTicket")]
        public string totalTicket { get; set; }
        [JsonProperty("totalPlayer")]
        public string totalPlayer { get; set; }
        [JsonProperty("totalMoney")]
        public string totalMoney { get; set; }

        public override string ToString()
        {
            return JsonConvert.SerializeObject(this);
        }
    }
    public class totalPrizeList : Response
    {
        [JsonProperty("list")]
        public totalPrizeObj[] list { get; set; }

        public override string ToString()
        {
            return JsonConvert.SerializeObject(this);
        }
    }

    public class detailTicketObj
    {
        [JsonProperty("stt")]
        public string stt { get; set; }
        [JsonProperty("msisdn")]
        public string msisdn { get; set; }
        [JsonProperty("ticket")]
        public string ticket { get; set; }
        [JsonProperty("dateBuy")]
        public string dateBuy { get; set; }
        [JsonProperty("pack")]
        public string pack { get; set; }
        [JsonProperty("packId")]
        public string packId { get; set; }
        [JsonProperty("packMoney")]
        public string packMoney { get; set; }
        [JsonProperty("termId")]
        public string termId { get; set; }
        [JsonProperty("termDateStart")]
        public string termDateStart { get; set; }
        [JsonProperty("termDateEnd")]
        public string termDateEnd { get; set; }
        [JsonProperty("termDateRandom")]
        public string termDateRandom { get; set; }
        [JsonProperty("mt")]
        public string mt { get; set; }
        [JsonProperty("channel")]
        public string channel { get; set; }

        public override string ToString()
        {
            return JsonConvert.SerializeObject(this);
        }
    }
    public class detailTicketList : Response
    {
        [JsonProperty("list")]
        public detailTicketObj[] list { get; set; }

        public override string ToString()
        {
            return JsonConvert.SerializeObject(this);
        }
    }

    public class detailEvoucherObj
    {
        [JsonProperty("stt")]
        public string stt { get; set; }
        [JsonProperty("msisdn")]
        public string msisdn { get; set; }
        [JsonProperty("evoucher")]
        public string evoucher { get; set; }
        [JsonProperty("money")]
        public string money { get; set; }
        [JsonProperty("status")]
        public string status { get; set; }
        [JsonProperty("expireDate")]
        public string expireDate { get; set; }
        [JsonProperty("createDate")]
        public string createDate { get; set; }
        [JsonProperty("sendDate")]
        public string sendDate { get; set; }

        public override string ToString()
        {
            return JsonConvert.SerializeObject(this);
        }
    }
    public class detailEvoucherList : Response
    {
        [JsonProperty("list")]
        public detailEvoucherObj[] list { get; set; }

        public override string ToString()
        {
            return JsonConvert.SerializeObject(this);
        }
    }

    public class totalEvoucherObj
    {
        [JsonProperty("stt")]
        public string stt { get; set; }
        [JsonProperty("money")]
        public string money { get; set; }
        [JsonProperty("total")]
        public string total { get; set; }

        public override string ToString()
        {
            return JsonConvert.SerializeObject(this);
        }
    }
    public class totalEvoucherList : Response
    {
        [JsonProperty("list")]
        public totalEvoucherObj[] list { get; set; }

        public override string ToString()
        {
            return JsonConvert.SerializeObject(this);
        }
    }

    public class ticketByUserObj
    {
        [JsonProperty("code")]
        public string code { get; set; }
        [JsonProperty("money")]
        public string money { get; set; }

        public override string ToString()
        {
            return JsonConvert.SerializeObject(this);
        }
    }
    public class responseTicketByUserObj : Response
    {
        [JsonProperty("requestId")]
        public string requestId { get; set; }
        [JsonProperty("termObj")]
        public termObj termObj { get; set; }
        [JsonProperty("isPromotion")]
        public string isPromotion { get; set; }
        [JsonProperty("totalMoney")]
        public string totalMoney { get; set; }
        [JsonProperty("totalMoneyPromotion")]
        public string totalMoneyPromotion { get; set; }
        [JsonProperty("totalMoneyPayment")]
        public string totalMoneyPayment { get; set; }
        [JsonProperty("promotionId")]
        public string promotionId { get; set; }
        [JsonProperty("transId")]
        public string transId { get; set; }

        public override string ToString()
        {
            return JsonConvert.SerializeObject(this);
        }
    }

    public class Result
    {
        [JsonProperty("phoneNumber")]
        public string PhoneNumber { get; set; }

        [JsonProperty("responseDescription")]
        public string ResponseDescription { get; set; }

        [JsonProperty("transactionId")]
        public string TransactionId { get; set; }

        [JsonProperty("responseCode")]
        public string ResponseCode { get; set; }

        public override string ToString()
        {
            return JsonConvert.SerializeObject(this);
        }
    }
    public class topupWalletResponseObj
    {
        [JsonProperty("partnerCode")]
        public string PartnerCode { get; set; }

        [JsonProperty("requestId")]
        public string RequestId { get; set; }

        [JsonProperty("requestTime")]
        public DateTime RequestTime { get; set; }

        [JsonProperty("responseTime")]
        public DateTime ResponseTime { get; set; }

        [JsonProperty("status")]
        public string Status { get; set; }

        [JsonProperty("message")]
        public string Message { get; set; }

        [JsonProperty("result")]
        public Result Result { get; set; }

        public override string ToString()
        {
            return JsonConvert.SerializeObject(this);
        }
    }

    public class evoucherObj
    {
        [JsonProperty("serial")]
        public string serial { get; set; }
        [JsonProperty("evoucher")]
        public string evoucher { get; set; }
        [JsonProperty("money")]
        public string money { get; set; }
        [JsonProperty("createDate")]
        public string createDate { get; set; }
        [JsonProperty("expireDate")]
        public string expireDate { get; set; }

        public override string ToString()
        {
            return JsonConvert.SerializeObject(this);
        }
    }
    public class uploadEvoucherObj
    {
        [JsonProperty("name")]
        public string name { get; set; }
        [JsonProperty("code")]
        public string code { get; set; }
        [JsonProperty("users")]
        public string users { get; set; }
        [JsonProperty("totalRow")]
        public string totalRow { get; set; }
        [JsonProperty("totalMoney")]
        public string totalMoney { get; set; }
        [JsonProperty("list")]
        public evoucherObj[] list { get; set; }

        public override string ToString()
        {
            return JsonConvert.SerializeObject(this);
        }
    }

    public class result
    {
        [JsonProperty("accountState")]
        public string AccountState { get; set; }

        [JsonProperty("role")]
        public string Role { get; set; }

        [JsonProperty("msisdn")]
        public string Msisdn { get; set; }

        [JsonProperty("registerDate")]
        public string RegisterDate { get; set; }

        public override string ToString()
        {
            return JsonConvert.SerializeObject(this);
        }
    }
    public class walletCheckExists
    {
        [JsonProperty("status")]
        public string Status { get; set; }

        [JsonProperty("timestamp")]
        public string Timestamp { get; set; }

        [JsonProperty("message")]
        public string Message { get; set; }

        [JsonProperty("result")]
        public result Result { get; set; }

        public override string ToString()
        {
            return JsonConvert.SerializeObject(this);
        }
    }

}
