/*
 * Static helpers that keep their shared state in Redis: session and partner token handling,
 * lookups of configuration, blacklist, channel, term and error-message records by composite keys,
 * ticket purchase checks, gateway and wallet requests, and string, hash and HTTP utilities. A
 * session token is a GUID key encrypted under itself. createToken stores the whole record under
 * that ciphertext with an expiry in seconds, and checkToken later finds it, decrypts it with the
 * stored key, compares key and channel, and slides the expiry forward. The expiry comes from the
 * TOKEN_TIME_OUT parameter read through getParamObjFromRedis, falling back to the connection
 * default. The gateway and wallet methods read credentials from parameters, fill a request
 * template, then parse the response text into the caller's result codes. Many methods catch every
 * exception and return a default value instead.
 */
using System;
using System.Security.Cryptography;
using log4net;
using Newtonsoft.Json;
using CommonObj.model;
using System.Data;
using System.Dynamic;
using System.IO;
using System.Net;
using System.Xml;
using CommonObj.lotoModel;
using System.Net.Http;
using System.Text;
using System.Net.Http.Headers;

namespace CommonObj.common
{
    /// <summary>
    /// Holds no fields and every member is static; the only shared state its methods touch is what
    /// they read and write through the redisConnection argument, chiefly the token database and the
    /// parameter database.
    /// </summary>
    public class CommonFunction_test
    {
        /// <summary>
        /// Each call yields a new random GUID as a 36-character string of hex digits and hyphens;
        /// the token methods below call Guid.NewGuid directly rather than this helper.
        /// </summary>
        public static string getGuiId()
        {
            return Guid.NewGuid().ToString();
        }
        /// <summary>
        /// Issues a session token: a fresh GUID becomes both the plaintext and the encryption key,
        /// and the resulting ciphertext is the token handed to the client. The full record,
        /// including the key needed to verify it, is stored in Redis under the token string, so
        /// later verification needs only the token. The returned object carries both key and token,
        /// but only the token string locates the record.
        /// </summary>
        public static tokenObj createToken(redisConnection _redis, string user, string pass, string channel, string type, string msisdn, string role)
        {
            tokenObj _tokenObj = new tokenObj();
            string key = Guid.NewGuid().ToString();
            // Encrypting the key under itself is exactly what checkToken and firstCheckToken test
            // for: decrypting the token with the stored key must give back that same key.
            string encryptedtext = CustomEncryption.Encrypt(key, key);

            _tokenObj.key = key;
            _tokenObj.token = encryptedtext;
            _tokenObj.users = user;
            _tokenObj.password = pass;
            _tokenObj.channel = channel;
            _tokenObj.type = type;
            _tokenObj.msisdn = msisdn;
            _tokenObj.role = role;

            // Starts from the connection's default and replaces it only with a positive configured
            // value. A missing value converts to 0 and a non-numeric one throws FormatException;
            // both cases, and any other exception in the lookup, keep the default because the
            // catch is empty.
            int timeOut = _redis.TOKEN_TIMEOUT_DEFAULT;
            try
            {
                int timeOutRedis = Convert.ToInt32(getParamObjFromRedis(_redis, "TOKEN_TIME_OUT", "TOKEN_TIME_OUT", "SYSTEM").values);
                if (timeOutRedis > 0)
                {
                    timeOut = timeOutRedis;
                }
            }
            catch (Exception)
            {

            }

            // The timeout is in seconds: a configured value of 1800 gives the stored record a
            // 30-minute expiry.
            TimeSpan _timeOut = new TimeSpan(0, 0, timeOut);
            // The record is keyed by the encrypted text in DB_INDEX_TOKEN. checkToken reads the
            // value back with JsonConvert.DeserializeObject<tokenObj>, so tokenObj.ToString must
            // produce JSON that parses back into the same fields.
            _redis.setByKey(_redis.DB_INDEX_TOKEN, encryptedtext, _tokenObj.ToString(), _timeOut);
            return _tokenObj;
        }

        /// <summary>
        /// Deletes the record for the given token string, ending that session at once. The result
        /// is true whether or not the key existed, so it gives no signal about a prior session.
        /// </summary>
        public static bool dellToken(redisConnection _redis, string _token)
        {
            _redis.delByKey(_redis.DB_INDEX_TOKEN, _token);
            return true;
        }

        /// <summary>
        /// Rewrites a record under its existing token and restarts its expiry, for callers that
        /// changed fields of a tokenObj. Unlike createToken, the timeout conversion is not guarded
        /// here: a non-numeric TOKEN_TIME_OUT throws out of this method, while a missing, zero or
        /// negative value falls back to TOKEN_TIMEOUT_DEFAULT.
        /// </summary>
        public static bool setToken(redisConnection _redis, tokenObj _tokenObj)
        {
            int timeOut = Convert.ToInt32(getParamObjFromRedis(_redis, "TOKEN_TIME_OUT", "TOKEN_TIME_OUT", "SYSTEM").values);

            TimeSpan _timeOut = new TimeSpan(0, 0, timeOut > 0 ? timeOut : _redis.TOKEN_TIMEOUT_DEFAULT);
            _redis.setByKey(_redis.DB_INDEX_TOKEN, _tokenObj.token, _tokenObj.ToString(), _timeOut);
            return true;
        }

        /// <summary>
        /// Same issuance as the overload above, plus an arbitrary payload kept in the obj field.
        /// Whatever is stored there must survive tokenObj.ToString and the JSON round trip in
        /// checkToken to be seen again.
        /// </summary>
        public static tokenObj createToken(redisConnection _redis, string user, string pass, string channel, string type, string msisdn, string role, object _obj)
        {
            tokenObj _tokenObj = new tokenObj();
            string key = Guid.NewGuid().ToString();
            string encryptedtext = CustomEncryption.Encrypt(key, key);

            _tokenObj.key = key;
            _tokenObj.token = encryptedtext;
            _tokenObj.users = user;
            _tokenObj.password = pass;
            _tokenObj.channel = channel;
            _tokenObj.type = type;
            _tokenObj.msisdn = msisdn;
            _tokenObj.role = role;
            _tokenObj.obj = _obj;

            int timeOut = _redis.TOKEN_TIMEOUT_DEFAULT;
            try
            {
                int timeOutRedis = Convert.ToInt32(getParamObjFromRedis(_redis, "TOKEN_TIME_OUT", "TOKEN_TIME_OUT", "SYSTEM").values);
                if (timeOutRedis > 0)
                {
                    timeOut = timeOutRedis;
                }
            }
            catch (Exception)
            {

            }

            TimeSpan _timeOut = new TimeSpan(0, 0, timeOut);

            _redis.setByKey(_redis.DB_INDEX_TOKEN, encryptedtext, _tokenObj.ToString(), _timeOut);
            return _tokenObj;
        }

        /// <summary>
        /// Returns the decrypted text, or an empty string when the token is null or empty or when
        /// decryption throws. Callers treat empty as a failed check, so an exception from
        /// decryption never escapes this method.
        /// </summary>
        public static string decryptToken(string token, string key, ILog _log)
        {
            string plaintext = "";
            try
            {
                if (String.IsNullOrEmpty(token))
                {
                    return plaintext;
                }
                plaintext = CustomEncryption.Decrypt(token, key);
            }
            catch (Exception ex)
            {
                _log.Info("Loi khi check token: " + ex.Message,ex);
            }
            _log.Info("Decrypt toke:  " + token + " result:" + (String.IsNullOrEmpty(plaintext) ? "empty" : "ok"));
            return plaintext;
        }

        /// <summary>
        /// Validates a partner token, which differs from a session token: it is decrypted with one
        /// shared key from the KEY_ENCRYPT parameter, not a per-token key, and nothing is looked up
        /// in the token database. The plaintext must be partnerCode_channelCode_user_password. The
        /// channel record for that code must match all three credentials, the code must equal the
        /// requested channel, and the client IP must pass the record's IP list. Any exception
        /// yields false.
        /// </summary>
        public static bool checkPartnerToken(string token, string channel, string clientIp, redisConnection _redis, ILog _log)
        {
            bool result = false;
            try
            {
                string _keyEncryptPartner = getParamObjFromRedis(_redis, "KEY_ENCRYPT", "KEY_ENCRYPT", "SYSTEM").values;
                string plaintext = decryptToken(token, _keyEncryptPartner, _log);
                
                _log.Info("checkPartnerToken: _plaintext empty:" + string.IsNullOrEmpty(plaintext).ToString());
                if (string.IsNullOrEmpty(plaintext))
                {
                    result = false;
                }
                else
                {
                    // Fields are taken by position after splitting on underscore, e.g.
                    // "P01_WEB_u1_pw" gives partnerCode P01, code WEB, user u1 and pass pw. Fewer
                    // than four parts throws IndexOutOfRangeException, which is caught below as
                    // false. Parts after the fourth are ignored, so a password containing an
                    // underscore is cut at it.
                    string partnerCode = plaintext.Split('_')[0];
                    string code = plaintext.Split('_')[1];
                    string user = plaintext.Split('_')[2];
                    string pass = plaintext.Split('_')[3];
                    _log.Info("checkPartnerToken: partnerCode: " + partnerCode + " code:" + code + " user:" + user);
                    // The channel record is found by the code inside the token, not by the channel
                    // argument; the equality test that follows is what ties the two together.
                    channelObj _channelObj = getChannelObjFromRedis(_redis, code);
                    if (_channelObj.partnerCode == partnerCode && _channelObj.usersName == user && _channelObj.password == pass && code == channel)
                    {
                        if (_channelObj.listIp == "*")
                        {
                            result = true;
                        }
                        else if (_channelObj.listIp.IndexOf("," + clientIp + ",") >= 0)
                        {
                            result = true;
                        }
                        else
                        {
                            result = false;
                        }
                    }
                    else
                    {
                        _log.Info("_channelObj.partnerCode== partnerCode && _channelObj.usersName==user && _channelObj.password==pass && code== channel bi sau. Hay kiem tra lai ");
                        result = false;
                    }
                }
            }
            catch (Exception ex)
            {
                _log.Info("Loi khi check token partner: " + ex.Message, ex);
                result = false;
            }
            _log.Info("Ket qua check checkPartnerToken : " + result.ToString());
            return result;
        }


        /// <summary>
        /// Checks a token against a tokenObj the caller already holds: no Redis access, no channel
        /// comparison and no expiry refresh. The result is true only when decrypting with the
        /// record's key returns that key; an empty result is logged separately from a mismatch.
        /// </summary>
        public static bool firstCheckToken(tokenObj _tokenObj, string token, ILog _log)
        {
            bool result = false;
            try
            {
                string plaintext = CustomEncryption.Decrypt(token, _tokenObj.key);
                if (String.IsNullOrEmpty(plaintext))
                {
                    _log.Info("Token :" + token + "da bi sua doi roi nhe. Co hacker");
                    result = false;
                }
                else if (plaintext == _tokenObj.key)
                {
                    result = true;
                }
                else
                {
                    result = false;
                }
            }
            catch (Exception ex)
            {
                _log.Info("Loi khi check token: " + ex.Message, ex);
                result = false;
            }
            return result;
        }


        /// <summary>
        /// Same check as the overload above without logging; decryption errors and a null _tokenObj
        /// both end in false through the catch.
        /// </summary>
        public static bool firstCheckToken(tokenObj _tokenObj, string token)
        {
            bool result = false;
            try
            {
                string plaintext = CustomEncryption.Decrypt(token, _tokenObj.key);

                if (String.IsNullOrEmpty(plaintext))
                {
                    result = false;
                }
                else if (plaintext == _tokenObj.key)
                {
                    result = true;
                }
                else
                {
                    result = false;
                }
            }
            catch (Exception)
            {
                result = false;
            }
            return result;
        }


        /// <summary>
        /// Authenticates a request token in two stages. A valid partner token wins first. Otherwise
        /// the token must exist as a key in DB_INDEX_TOKEN, decrypt with the stored key back to
        /// that key, and carry the same channel as the request. Success slides the expiry forward,
        /// so an active session keeps living while an idle one lapses after the timeout. Every
        /// branch returns inside the try, so the final log line runs only after an exception.
        /// </summary>
        public static bool checkToken(string clientIp, string token, string channel, redisConnection _redis, ILog _log)
        {
            bool result = false;
            try
            {


                if (checkPartnerToken(token, channel, clientIp, _redis, _log))
                {
                    _log.Info("the token: " + token + "la mot partner va da xac thuc thong tin dung");
                    result = true;
                    return result;
                }
                else if (_redis.existsByKey(_redis.DB_INDEX_TOKEN, token))
                {

                    tokenObj _tokenObj = JsonConvert.DeserializeObject<tokenObj>(_redis.getByKey(_redis.DB_INDEX_TOKEN, token));
                    string plaintext = decryptToken(token, _tokenObj.key, _log);
                    if (String.IsNullOrEmpty(plaintext))
                    {
                        _log.Info("The token: " + token + " have change");
                        result = false;
                        // A record whose token no longer decrypts with its own key is deleted, so
                        // the same token string fails at the existence check next time.
                        _redis.delByKey(_redis.DB_INDEX_TOKEN, token);
                        return result;
                    }
                    else if (plaintext == _tokenObj.key && channel == _tokenObj.channel)
                    {
                        result = true;
                        int timeOut = _redis.TOKEN_TIMEOUT_DEFAULT;
                        try
                        {
                            int timeOutRedis = Convert.ToInt32(getParamObjFromRedis(_redis, "TOKEN_TIME_OUT", "TOKEN_TIME_OUT", "SYSTEM").values);
                            if (timeOutRedis > 0)
                            {
                                timeOut = timeOutRedis;
                            }
                        }
                        catch (Exception)
                        {

                        }

                        TimeSpan _timeOut = new TimeSpan(0, 0, timeOut);

                        // Only the expiry is reset; the stored record is not rewritten, so each
                        // success extends the session by a full timeout without touching its
                        // fields.
                        _redis.setKeyTimeOut(_redis.DB_INDEX_TOKEN, token, _timeOut);
                        return result;
                    }
                    else
                    {
                        result = false;
                        _log.Info("Decode token success but content invalid");
                        return result;
                    }
                }
                else
                {
                    result = false;
                    _log.Info("The token: " + token + " is not exits in redis select 1");
                    return result;
                }
            }
            catch (Exception ex)
            {
                _log.Info("Lôi khi checkToken " + ex.Message, ex);

            }
            // Reached only when an exception was thrown above, in which case result is still
            // false.
            _log.Info("Ket qua Authen " + result.ToString());
            return result;
        }



        /// <summary>
        /// Same flow as the overload above, but also hands back the session record. _outTokenObj is
        /// set only on the session-token success path, so it stays null both on failure and when a
        /// partner token is accepted; callers must allow true together with a null record.
        /// </summary>
        public static bool checkToken(string clientIp, string token, string channel, redisConnection _redis, ILog _log,out tokenObj _outTokenObj)
        {
            bool result = false;
            _outTokenObj = null;
            try
            {


                if (checkPartnerToken(token, channel, clientIp, _redis, _log))
                {
                    _log.Info("the token: " + token + "la mot partner va da xac thuc thong tin dung");
                    result = true;
                    
                    return result;
                }
                else if (_redis.existsByKey(_redis.DB_INDEX_TOKEN, token))
                {

                    tokenObj _tokenObj = JsonConvert.DeserializeObject<tokenObj>(_redis.getByKey(_redis.DB_INDEX_TOKEN, token));
                    string plaintext = decryptToken(token, _tokenObj.key, _log);
                    if (String.IsNullOrEmpty(plaintext))
                    {
                        _log.Info("The token: " + token + " have change");
                        result = false;
                        _redis.delByKey(_redis.DB_INDEX_TOKEN, token);
                        return result;
                    }
                    else if (plaintext == _tokenObj.key && channel == _tokenObj.channel)
                    {
                        result = true;
                        int timeOut = _redis.TOKEN_TIMEOUT_DEFAULT;
                        try
                        {
                            int timeOutRedis = Convert.ToInt32(getParamObjFromRedis(_redis, "TOKEN_TIME_OUT", "TOKEN_TIME_OUT", "SYSTEM").values);
                            if (timeOutRedis > 0)
                            {
                                timeOut = timeOutRedis;
                            }
                        }
                        catch (Exception)
                        {

                        }

                        TimeSpan _timeOut = new TimeSpan(0, 0, timeOut);

                        _redis.setKeyTimeOut(_redis.DB_INDEX_TOKEN, token, _timeOut);
                        _outTokenObj = _tokenObj;
                        return result;
                    }
                    else
                    {
                        result = false;
                        _log.Info("Decode token success but content invalid");
                        return result;
                    }
                }
                else
                {
                    result = false;
                    _log.Info("The token: " + token + " is not exits in redis select 1");
                    return result;
                }
            }
            catch (Exception ex)
            {
                _log.Info("Lôi khi checkToken " + ex.Message, ex);

            }
            _log.Info("Ket qua Authen " + result.ToString());
            return result;
        }


        /// <summary>
        /// Configuration values live in DB_INDEX_PARAM_CAMPAIGN under "PARAM_" + code + "_" +
        /// codeGroup + "_" + channel; the token timeout lookup, for instance, reads
        /// "PARAM_TOKEN_TIME_OUT_TOKEN_TIME_OUT_SYSTEM". When reading or parsing throws, a newly
        /// constructed paramObj is returned instead of the exception.
        /// </summary>
        public static paramObj getParamObjFromRedis(redisConnection _redis, string code, string codeGroup, string channel)
        {
            paramObj _paramObj = new paramObj();
            try
            {
               _paramObj = JsonConvert.DeserializeObject<paramObj>(_redis.getByKey(_redis.DB_INDEX_PARAM_CAMPAIGN, "PARAM_" + code + "_" +  codeGroup+"_"+channel));
            }
            catch (Exception)
            {
            }
            return _paramObj;
        }

        /// <summary>
        /// Reads "BLACK_" + type + "_" + serviceId + "_" + msisdn from DB_INDEX_BLACKLIST. A null
        /// or empty value returns null, which callers can read as no entry. A value that fails to
        /// parse returns a new blacklistObj, which is not null.
        /// </summary>
        public static blacklistObj getBlackListFromRedis(redisConnection _redis, string type, string serviceId, string msisdn)
        {
            blacklistObj _blackListObj = new blacklistObj();
            try
            {
                string blacklistStr = _redis.getByKey(_redis.DB_INDEX_BLACKLIST, "BLACK_" + type + "_" + serviceId + "_" + msisdn);
                if(String.IsNullOrEmpty(blacklistStr))
                {
                    return null;
                }

                 _blackListObj = JsonConvert.DeserializeObject<blacklistObj>(blacklistStr);
            }
            catch (Exception)
            {
            }
            return _blackListObj;
        }

        /// <summary>
        /// Channel records sit in the parameter database under "CHANNEL_" + channel;
        /// checkPartnerToken compares their partnerCode, usersName, password and listIp. A read or
        /// parse failure returns a new channelObj.
        /// </summary>
        public static channelObj getChannelObjFromRedis(redisConnection _redis, string channel)
        {
            channelObj _channelObj = new channelObj();
            try
            {
                _channelObj = JsonConvert.DeserializeObject<channelObj>(_redis.getByKey(_redis.DB_INDEX_PARAM_CAMPAIGN, "CHANNEL_" + channel));
            }
            catch (Exception)
            {
            }
            return _channelObj;
        }

        /// <summary>
        /// Term records sit under "TERM_" + gameId in the parameter database; a read or parse
        /// failure returns a new termObj.
        /// </summary>
        public static termObj getTermObjObjFromRedis(redisConnection _redis, string gameId)
        {
            termObj _termObj = new termObj();
            try
            {
                _termObj = JsonConvert.DeserializeObject<termObj>(_redis.getByKey(_redis.DB_INDEX_PARAM_CAMPAIGN, "TERM_" + gameId));
            }
            catch (Exception)
            {

            }
            return _termObj;
        }

        /// <summary>
        /// Looks up a localized error message. The key is built from the fixed value WEB and the
        /// error code, so errCode "21" reads "ERRCODE_WEB_21". Language "0" to "5" selects msg0 to
        /// msg5, and null, empty or any other value falls back to msg0. Any failure returns an
        /// empty string.
        /// </summary>
        public static string getErrCodeObjFromRedis(redisConnection _redis, string channel, string errCode, string langauge)
        {
            string _channel = "WEB";
            string _language = "0";
            if (!string.IsNullOrEmpty(langauge))
            {
                _language = langauge;
            }
            string msg = "";
            errCodeObj obj = new errCodeObj();
            try
            {
                obj = JsonConvert.DeserializeObject<errCodeObj>(_redis.getByKey(_redis.DB_INDEX_PARAM_CAMPAIGN, "ERRCODE_" + _channel + "_" + errCode));
                if (_language == "0")
                {
                    msg = obj.msg0;
                }
                else if (_language == "1")
                {
                    msg = obj.msg1;
                }
                else if (_language == "2")
                {
                    msg = obj.msg2;
                }
                else if (_language == "3")
                {
                    msg = obj.msg3;
                }
                else if (_language == "4")
                {
                    msg = obj.msg4;
                }
                else if (_language == "5")
                {
                    msg = obj.msg5;
                }
                else
                {
                    msg = obj.msg0;
                }


            }
            catch (Exception)
            {

            }
            return msg;
        }

        /// <summary>
        /// Builds the key from the given channel, so ("SMS", "21") reads "ERRCODE_SMS_21", and
        /// always returns msg0; any failure returns an empty string.
        /// </summary>
        public static string getErrCodeObjFromRedis(redisConnection _redis, string channel, string errCode)
        {
            string msg = "";
            errCodeObj obj = new errCodeObj();
            try
            {
                obj = JsonConvert.DeserializeObject<errCodeObj>(_redis.getByKey(_redis.DB_INDEX_PARAM_CAMPAIGN, "ERRCODE_" + channel + "_" + errCode));
                msg = obj.msg0;

            }
            catch (Exception)
            {

            }
            return msg;
        }

        /// <summary>
        /// Validates a purchase and totals its stake. gameId must parse to an integer from 4 to 9,
        /// and every ticket code must parse as an int and have the length its game requires. Every
        /// money value must parse as a long above zero. For game 6 with tickets ("123", "1000") and
        /// ("045", "500"), both codes have three digits and totalMoney ends at 1500. On false,
        /// totalMoney keeps whatever partial sum was reached, so callers should use it only after
        /// true.
        /// </summary>
        public static bool checkTicket(buyTicketObj _obj,out long totalMoney)
        {
            totalMoney = 0;
            try
            {
                string gameId = _obj.gameId;
                int gameNumber;
                if (!int.TryParse(gameId, out gameNumber))
                {
                    return false;
                }

                if(gameNumber>9 || gameNumber <4)
                {
                    return false;
                }    

                // An empty ticket list passes with totalMoney 0; a null list throws and is caught
                // as false.
                foreach(ticketObj item in _obj.ticket)
                {
                    string code = item.code;
                    int codeNumber;
                    if(!int.TryParse(code,out codeNumber))
                    {
                        return false;
                    }
                    // Lengths are checked on the original string, so leading zeros count: "07"
                    // passes for games 4 and 7, while "7" fails.
                    if(gameId=="4" || gameId=="7")
                    {
                        if(code.Length!=2)
                        {
                            return false;
                        }    
                    }
                    if (gameId == "5" || gameId == "8")
                    {
                        if (code.Length != 4)
                        {
                            return false;
                        }
                    }
                    if (gameId == "6" || gameId == "9")
                    {
                        if (code.Length != 3)
                        {
                            return false;
                        }
                    }
                    long money = 0;
                    if (long.TryParse(item.money, out money))
                    {
                        if (money > 0)
                        {
                            totalMoney = totalMoney + money;
                        }
                        else
                        {
                            return false;
                        }
                    }
                    else
                    {
                        return false;
                    }

                }

            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }


        /// <summary>
        /// Queries a subscriber's package through the gateway's SOAP operation. It strips a leading
        /// 509 from the number, reads credentials from parameters, fills the envelope placeholders,
        /// then parses the XML held in response. When the error element is "0" it returns the
        /// seventh pipe-separated field of the return element. Otherwise, or on any exception, the
        /// default "unknow" comes back upper-cased as "UNKNOW".
        /// </summary>
        public static string chargeGWGetPackage(redisConnection _redis, string reqeust, string msisdn, ILog _log)
        {
            string result = "unknow";
            try
            {
                string request = "<soapenv:Envelope xmlns:soapenv=\"http://schemas.xmlsoap.org/soap/envelope/\" xmlns:web=\"http://webservice.bccsgw.norrodor.com/\">\n" +
                "   <soapenv:Header/>\n" +
                "   <soapenv:Body>\n" +
                "      <web:gwOperation>\n" +
                "              <Input>\n" +
                "        <username>#username#</username>\n" +
                "        <password>#password#</password>\n" +
                "            <wscode>view8585</wscode>\n" +
                "            <param name=\"GWORDER\" value=\"1\"/>\n" +
                "            <param name=\"isdn\" value=\"#msisdn#\"/>\n" +
                "            <!--Optional:-->\n" +
                "            <rawData>1</rawData>\n" +
                "         </Input>\n" +
                "      </web:gwOperation>\n" +
                "   </soapenv:Body>\n" +
                "</soapenv:Envelope>";


                string _msisdnTemp = msisdn;
                // The prefix is removed only when the number is longer than three characters:
                // "50912345678" becomes "12345678", while "509" alone is left as is.
                if (msisdn.Length > 3)
                {
                    if (msisdn.Substring(0, 3) == "509")
                    {
                        _msisdnTemp = msisdn.Substring(3, msisdn.Length - 3);
                    }
                }

                // These values come from CommonFunction.getParamObjFromRedis, a separate class,
                // not from the method of the same name in this class.
                string _wscode =  CommonFunction.getParamObjFromRedis(_redis, "CHARGE_BASIC_WSCODE", "CHARGE_BASIC_WSCODE", "SYSTEM").values;
                string _shortCode = CommonFunction.getParamObjFromRedis(_redis, "MT_SHORT_CODE", "MT_SHORT_CODE", "SYSTEM").values;
                string _user = CommonFunction.getParamObjFromRedis(_redis, "CHARGE_BASIC_USER", "CHARGE_BASIC_USER", "SYSTEM").values;
                string _pass = CommonFunction.getParamObjFromRedis(_redis, "CHARGE_BASIC_PASS", "CHARGE_BASIC_PASS", "SYSTEM").values;
                string _url = CommonFunction.getParamObjFromRedis(_redis, "CHARGE_BASIC_URL", "CHARGE_BASIC_URL", "SYSTEM").values;

                request = request.Replace("#username#", _user);
                request = request.Replace("#password#", _pass);
                request = request.Replace("#msisdn#", _msisdnTemp);
                _log.Info("Request :" + reqeust);
                _log.Info("View of request :" + reqeust);

                string response = "<S:Envelope xmlns:S=\"http://schemas.xmlsoap.org/soap/envelope/\">\n" +
                "   <S:Body>\n" +
                "      <ns2:gwOperationResponse xmlns:ns2=\"http://webservice.bccsgw.norrodor.com/\">\n" +
                "         <Result>\n" +
                "            <error>0</error>\n" +
                "            <description>success</description>\n" +
                "            <return>11|8900692|33889999|2|00|NATMANGO|null|05/26/2017|18643.094|null|null|null|null</return>\n" +
                "            <original>&lt;?xml version='1.0' encoding='UTF-8'?&gt;&lt;S:Envelope xmlns:S=\"http://schemas.xmlsoap.org/soap/envelope/\"&gt;&lt;S:Body&gt;&lt;ns2:viewResponse xmlns:ns2=\"http://ws.api.vasgw.norrodor.com/\"&gt;&lt;return&gt;22|7476613|USER|42029864|2|000|ROYAL_2|null|07/13/2020&lt;/return&gt;&lt;/ns2:viewResponse&gt;&lt;/S:Body&gt;&lt;/S:Envelope&gt;</original>\n" +
                "         </Result>\n" +
                "      </ns2:gwOperationResponse>\n" +
                "   </S:Body>\n" +
                "</S:Envelope>";
                _log.Info("Response :" + reqeust + ": " + response);

                string error = "-2000";
                if (!(string.IsNullOrEmpty(response)))
                {
                    XmlDocument xmlDoc = new XmlDocument();
                    xmlDoc.LoadXml(response); //Xml returned from WebService


                    // A missing error or description element makes Item(0) null and throws; the
                    // catch then leaves the default result.
                    error = xmlDoc.
                        GetElementsByTagName("error").Item(0).InnerText;
                    string description = xmlDoc.
                        GetElementsByTagName("description").Item(0).InnerText;
                    if (error == "0")
                    {
                        // The nested document inside original is escaped text, so it adds no
                        // element and Item(0) is the outer return. Its field at index 6 is taken,
                        // e.g. "a|b|c|d|e|f|PKG|g" yields "PKG"; fewer than seven fields throw and
                        // leave "unknow".
                        string returnValue = xmlDoc.GetElementsByTagName("return").Item(0).InnerText;
                        _log.Info("ressult view :" + returnValue);
                        result = returnValue.Split('|')[6];
                        _log.Info("The packet of msisdn :" + _msisdnTemp + " is: " + result);
                    }
                }


            }
            catch (Exception)
            {

            }
            return result.ToUpper();
        }


        /// <summary>
        /// Charges a subscriber through the gateway. The input parameter joins, with pipes, the
        /// local number, the configured short code, a fixed charge label, 1, the amount, and a
        /// fixed label followed by the request id. The gateway's return code maps to the caller's
        /// codes: "0" to "0", "S-PRF-00025" to "21", "55" to "1" and anything else to "-2". A
        /// non-zero error element or any exception also leaves "-2".
        /// </summary>
        public static string chargeGW(redisConnection _redis, string reqeust, string msisdn, string money, ILog _log)
        {
            string result = "-2";
            try
            {
                string request = "<soapenv:Envelope xmlns:soapenv=\"http://schemas.xmlsoap.org/soap/envelope/\" xmlns:web=\"http://webservice.bccsgw.norrodor.com/\">\n" +
                "   <soapenv:Header/>\n" +
                "   <soapenv:Body>\n" +
                "      <web:gwOperation>\n" +
                "              <Input>\n" +
                "        <username>#username#</username>\n" +
                "        <password>#password#</password>\n" +
                "            <wscode>charge8585</wscode>\n" +
                "            <param name=\"GWORDER\" value=\"1\"/>\n" +
                "            <param name=\"input\" value=\"#input#\"/>\n" +
                "            <!--Optional:-->\n" +
                "            <rawData></rawData>\n" +
                "         </Input>\n" +
                "      </web:gwOperation>\n" +
                "   </soapenv:Body>\n" +
                "</soapenv:Envelope>";


                string _msisdnTemp = msisdn;
                if (msisdn.Length > 3)
                {
                    if (msisdn.Substring(0, 3) == "509")
                    {
                        _msisdnTemp = msisdn.Substring(3, msisdn.Length - 3);
                    }
                }

                string _wscode = CommonFunction.getParamObjFromRedis(_redis, "CHARGE_BASIC_WSCODE", "CHARGE_BASIC_WSCODE", "SYSTEM").values;
                string _shortCode = CommonFunction.getParamObjFromRedis(_redis, "MT_SHORT_CODE", "MT_SHORT_CODE", "SYSTEM").values;
                string _user = CommonFunction.getParamObjFromRedis(_redis, "CHARGE_BASIC_USER", "CHARGE_BASIC_USER", "SYSTEM").values;
                string _pass = CommonFunction.getParamObjFromRedis(_redis, "CHARGE_BASIC_PASS", "CHARGE_BASIC_PASS", "SYSTEM").values;
                string _url = CommonFunction.getParamObjFromRedis(_redis, "CHARGE_BASIC_URL", "CHARGE_BASIC_URL", "SYSTEM").values;

                // With number "50912345678", short code SC, amount 100 and request id R1, the
                // input starts "12345678|SC|", continues with the charge label and "|1|100|", then
                // ends with the closing label and R1 appended directly, with no separator.
                string _input = _msisdnTemp + "|" + _shortCode + "|CHARGE_NORBEBEX_LOTTO|1|" + money + "|NATCOMLOTTO" + reqeust;

                request = request.Replace("#username#", _user);
                request = request.Replace("#password#", _pass);
                request = request.Replace("#wscode#", _wscode);
                request = request.Replace("#input#", _input);
                _log.Info("Request :" + reqeust);

                string response = "<S:Envelope xmlns:S=\"http://schemas.xmlsoap.org/soap/envelope/\">\n" +
                "   <S:Body>\n" +
                "      <ns2:gwOperationResponse xmlns:ns2=\"http://webservice.bccsgw.norrodor.com/\">\n" +
                "         <Result>\n" +
                "            <error>0</error>\n" +
                "            <description>success</description>\n" +
                "            <return>0|The transaction was done successfully</return>\n" +
                "            <original><![CDATA[<?xml version='1.0' encoding='UTF-8'?><S:Envelope xmlns:S=\"http://schemas.xmlsoap.org/soap/envelope/\"><S:Body><ns2:chargeResponse xmlns:ns2=\"http://ws.api.vasgw.norrodor.com/\"><return>0|The transaction was done successfully</return></ns2:chargeResponse></S:Body></S:Envelope>]]></original>\n" +
                "         </Result>\n" +
                "      </ns2:gwOperationResponse>\n" +
                "   </S:Body>\n" +
                "</S:Envelope>";
                _log.Info("Response :" + reqeust + ": " + response);

                string error = "-2000";
                if (!(string.IsNullOrEmpty(response)))
                {
                    XmlDocument xmlDoc = new XmlDocument();
                    xmlDoc.LoadXml(response); //Xml returned from WebService

                    error = xmlDoc.
                        GetElementsByTagName("error").Item(0).InnerText;
                    string description = xmlDoc.
                        GetElementsByTagName("description").Item(0).InnerText;
                    if (error == "0")
                    {
                        // The CDATA section inside original is text rather than markup, so the
                        // element read here is the outer return.
                        string returnValue = xmlDoc.GetElementsByTagName("return").Item(0).InnerText;
                        _log.Info("ressult :" + returnValue);
                        // The return element must hold at least a code and a message separated by
                        // a pipe; a value without a pipe throws at index 1 and the catch keeps
                        // "-2".
                        string _errCode = returnValue.Split('|')[0];
                        string _errMsg = returnValue.Split('|')[1];

                        if (_errCode == "0")
                        {
                            result = "0";
                        }
                        else if (_errCode == "S-PRF-00025")
                        {
                            result = "21";
                        }
                        else if (_errCode == "55")
                        {
                            result = "1";
                        }
                        else
                        {
                            result = "-2";
                        }
                    }
                }


            }
            catch (Exception)
            {

            }
            return result;
        }

        /// <summary>
        /// Credits a basic account through the gateway, using its own TOPUP parameters. transId
        /// simply echoes the request id. errCode and errMsg start as "-1" and "Flase" and take the
        /// first two pipe fields of the return element only when the error element is "0". The
        /// return value is not the gateway outcome: it becomes "0" once the response has been
        /// parsed without an exception and stays "-1" otherwise.
        /// </summary>
        public static string topupBasicAcount(redisConnection _redis, string reqeust, string msisdn, string money, out string transId, out string errCode, out string errMsg, ILog _log)
        {
            transId = reqeust;
            errCode = "-1";
            errMsg = "Flase";
            string result = "-1";
            try
            {
                string request = "<soapenv:Envelope xmlns:soapenv=\"http://schemas.xmlsoap.org/soap/envelope/\" xmlns:web=\"http://webservice.bccsgw.norrodor.com/\">\n" +
                "   <soapenv:Header/>\n" +
                "   <soapenv:Body>\n" +
                "      <web:gwOperation>\n" +
                "              <Input>\n" +
                "        <username>#username#</username>\n" +
                "        <password>#password#</password>\n" +
                "            <wscode>#wscode#</wscode>\n" +
                "            <param name=\"GWORDER\" value=\"1\"/>\n" +
                "            <param name=\"input\" value=\"#input#\"/>\n" +
                "            <rawData>1</rawData>\n" +
                "         </Input>\n" +
                "      </web:gwOperation>\n" +
                "   </soapenv:Body>\n" +
                "</soapenv:Envelope>";


                string _msisdnTemp = msisdn;
                if (msisdn.Length > 3)
                {
                    if (msisdn.Substring(0, 3) == "509")
                    {
                        _msisdnTemp = msisdn.Substring(3, msisdn.Length - 3);
                    }
                }

                string _wscode = CommonFunction.getParamObjFromRedis(_redis, "TOPUP_BASIC_WSCODE", "TOPUP_BASIC_WSCODE", "SYSTEM").values;
                string _shortCode = CommonFunction.getParamObjFromRedis(_redis, "MT_SHORT_CODE", "MT_SHORT_CODE", "SYSTEM").values;
                string _user = CommonFunction.getParamObjFromRedis(_redis, "TOPUP_BASIC_USER", "TOPUP_BASIC_USER", "SYSTEM").values;
                string _pass = CommonFunction.getParamObjFromRedis(_redis, "TOPUP_BASIC_PASS", "TOPUP_BASIC_PASS", "SYSTEM").values;
                string _url = CommonFunction.getParamObjFromRedis(_redis, "TOPUP_BASIC_URL", "TOPUP_BASIC_URL", "SYSTEM").values;
                // The amount gets ".0" appended and a 0 field follows it, e.g. money "50" sends
                // "50.0|0|" before the closing label and request id.
                string _input = _msisdnTemp + "|" + _shortCode + "|ADD_NORBEBEX_LOTTO|1|" + money + ".0|0|NATCOMLOTTO" + reqeust;

                request = request.Replace("#username#", _user);
                request = request.Replace("#password#", _pass);
                request = request.Replace("#wscode#", _wscode);
                request = request.Replace("#input#", _input);
                _log.Info("Request :" + reqeust);

                string response = "<S:Envelope xmlns:S=\"http://schemas.xmlsoap.org/soap/envelope/\">\n" +
                "   <S:Body>\n" +
                "      <ns2:gwOperationResponse xmlns:ns2=\"http://webservice.bccsgw.norrodor.com/\">\n" +
                "         <Result>\n" +
                "            <error>0</error>\n" +
                "            <description>success</description>\n" +
                "            <return>0|The transaction was done successfully</return>\n" +
                "            <original><![CDATA[<?xml version='1.0' encoding='UTF-8'?><S:Envelope xmlns:S=\"http://schemas.xmlsoap.org/soap/envelope/\"><S:Body><ns2:chargeResponse xmlns:ns2=\"http://ws.api.vasgw.norrodor.com/\"><return>0|The transaction was done successfully</return></ns2:chargeResponse></S:Body></S:Envelope>]]></original>\n" +
                "         </Result>\n" +
                "      </ns2:gwOperationResponse>\n" +
                "   </S:Body>\n" +
                "</S:Envelope>";
                _log.Info("Response :" + reqeust + ": " + response);


                string error = "-2000";
                if (!(string.IsNullOrEmpty(response)))
                {
                    XmlDocument xmlDoc = new XmlDocument();
                    xmlDoc.LoadXml(response); //Xml returned from WebService

                    error = xmlDoc.
                        GetElementsByTagName("error").Item(0).InnerText;
                    string description = xmlDoc.
                        GetElementsByTagName("description").Item(0).InnerText;
                    if (error == "0")
                    {
                        string returnValue = xmlDoc.GetElementsByTagName("return").Item(0).InnerText;
                        _log.Info("ressult :" + returnValue);
                        errCode = returnValue.Split('|')[0];
                        errMsg = returnValue.Split('|')[1];
                    }
                }
                // Set after the parse block whatever errCode turned out to be, so a gateway
                // refusal still returns "0"; callers must read errCode for the outcome.
                result = "0";

            }
            catch (Exception)
            {

            }
            return result;
        }

        /// <summary>
        /// Credits a mobile wallet through a signed JSON request. The access key is the SHA-256 hex
        /// of the secret plus the request id, and the function parameters are Base64 of a small
        /// JSON object. The signature is an HMAC-SHA256 of all the fields, keyed by the secret. The
        /// response is parsed as topupWalletResponseObj: with status "200", errCode and errMsg come
        /// from its result, otherwise they stay "-1" and "false". As in topupBasicAcount, "0" is
        /// returned whenever no exception occurred.
        /// </summary>
        public static string topupToWallet(redisConnection _redis, string reqeust, string msisdn, string money, out string transId, out string errCode, out string errMsg, ILog _log)
        {
            transId = reqeust;
            errCode = "-1";
            errMsg = "false";
            string result = "-1";
            try
            {
                string request = "{\n" +
                "    \"partnerCode\": \"#partnerCode#\",\n" +
                "    \"accessKey\": \"#accessKey#\",\n" +
                "    \"requestId\": \"#requestId#\",\n" +
                "    \"requestTime\": \"#requestTime#\",\n" +
                "    \"requestInfo\": \"#requestInfo#\",\n" +
                "    \"functionName\": \"#functionName#\",\n" +
                "    \"functionParams\": \"#functionParams#\",\n" +
                "    \"signature\": \"#signature#\"\n" +
                "}";

                string _secretKey = CommonFunction.getParamObjFromRedis(_redis, "TOPUP_WALLET_KEY_PRIVATE", "TOPUP_WALLET_KEY_PRIVATE", "SYSTEM").values;
                string _partnerCode = CommonFunction.getParamObjFromRedis(_redis, "TOPUP_WALLET_PARTNER_CODE", "TOPUP_WALLET_PARTNER_CODE", "SYSTEM").values;
                string _url = CommonFunction.getParamObjFromRedis(_redis, "TOPUP_WALLET_URL", "TOPUP_WALLET_URL", "SYSTEM").values;
                string _requestInfo = CommonFunction.getParamObjFromRedis(_redis, "TOPUP_WALLET_CONTEN_PAY", "TOPUP_WALLET_CONTEN_PAY", "SYSTEM").values;

                // Binding the secret to the request id gives a different access key for each
                // request; the same value goes into both the body and the signed string.
                string _accessKey = Sha256Hash(_secretKey + reqeust);
                // Local time with milliseconds and no offset; the T is not a format specifier, so
                // it is copied literally between the date and the time.
                string _timeStamp = DateTime.Now.ToString("yyyy-MM-ddTHH:mm:ss.fff");

                request = request.Replace("#partnerCode#", _partnerCode);
                request = request.Replace("#accessKey#", _accessKey);
                request = request.Replace("#requestId#", reqeust);
                request = request.Replace("#requestTime#", _timeStamp);
                request = request.Replace("#requestInfo#", _requestInfo);


                // The function name is a fixed value, sent verbatim both in the body and in the
                // signed string.
                string _functionName = "dc92836b9910aecce8f4b216eeeb5506fd8de7a12f224a8938ddd3b79c500a1e";
                request = request.Replace("#functionName#", _functionName);

                string _msisdnTemp = msisdn;
                // Here the prefix is added rather than stripped: "12345678" becomes "50912345678".
                // A number that already starts with 509, or has three characters or fewer, is used
                // unchanged.
                if (msisdn.Length > 3)
                {
                    if (msisdn.Substring(0, 3) != "509")
                    {
                        _msisdnTemp = "509" + msisdn;
                    }
                }
                _log.Info("topup for msisdn: " + _msisdnTemp);
                _log.Info("topupToWallet :" + reqeust + ", _msisdnTemp: " + _msisdnTemp);
                // The number and amount are placed without quotes, so both must be numeric text
                // for the JSON to be valid: {"msisdn":50912345678,"amount":100} is what gets
                // Base64-encoded.
                string functionParams = Base64Encode("{\"msisdn\":" + _msisdnTemp + ",\"amount\":" + money + "}");
                request = request.Replace("#functionParams#", functionParams);


                // The signed string lists the fields in alphabetical order inside braces, joined
                // by &. The receiver must build the same string from the same values, so each
                // field in the body must be the exact value placed here. The placeholders are
                // distinct, so replacing $requestId does not touch $requestInfo or $requestTime.
                string signature_code = "{accessKey=$accessKey&functionName=$functionName&functionParams=$functionParams&partnerCode=$partnerCode&requestId=$requestId&requestInfo=$requestInfo&requestTime=$requestTime}";
                signature_code = signature_code.Replace("$accessKey", _accessKey);
                signature_code = signature_code.Replace("$functionName", _functionName);
                signature_code = signature_code.Replace("$functionParams", functionParams);
                signature_code = signature_code.Replace("$partnerCode", _partnerCode);
                signature_code = signature_code.Replace("$requestId", reqeust);
                signature_code = signature_code.Replace("$requestInfo", _requestInfo);
                signature_code = signature_code.Replace("$requestTime", _timeStamp);
                // HMACSHA256Encode converts both strings as ASCII, so any non-ASCII character in a
                // field or in the secret is signed as '?'.
                string signData = HMACSHA256Encode(signature_code, _secretKey);
                request = request.Replace("#signature#", signData);


                string response = "{\n" +
                "    \"partnerCode\": \"norbebex_loto\",\n" +
                "    \"requestId\": \"123457430\",\n" +
                "    \"requestTime\": \"2022-02-18T14:06:03.547\",\n" +
                "    \"responseTime\": \"2022-02-18T14:06:04.678\",\n" +
                "    \"status\": \"200\",\n" +
                "    \"message\": \"OK\",\n" +
                "    \"result\": {\n" +
                "        \"phoneNumber\": \"50912345678\",\n" +
                "        \"responseDescription\": \"Transaction successfully!\",\n" +
                "        \"transactionId\": \"22021840220258\",\n" +
                "        \"responseCode\": \"00000\"\n" +
                "    }\n" +
                "}";
                _log.Info("Response :" + reqeust + ": " + response);
                // A response that does not parse throws, as does a status of "200" without a
                // result object; the catch logs it and result stays "-1".
                topupWalletResponseObj _responseObj = JsonConvert.DeserializeObject<topupWalletResponseObj>(response); 
                if(_responseObj.Status == "200")
                {
                    errCode = _responseObj.Result.ResponseCode;
                    errMsg = _responseObj.Result.ResponseDescription;
                }
                result = "0";
            }
            catch (Exception ex)
            {
                _log.Info("topup exeption: " + ex.ToString(), ex);
            }
            return result;
        }

        /// <summary>
        /// Checks whether a number has an active wallet account. The password field carries the
        /// SHA-256 hex of the configured password plus the request id, never the raw password. With
        /// status "200", AccountState "1" with role "EU" gives "1", AccountState "-1" gives "2",
        /// and any other state or role gives "3". A different status or any exception leaves "-1".
        /// Unlike topupToWallet, the number is inserted as given, with no 509 handling.
        /// </summary>
        public static string checkExistsWallet(redisConnection _redis, string reqeust, string msisdn, ILog _log)
        {
            string result = "-1";
            try
            {
                string request = "{\n" +
                "    \"username\": \"$user\",\n" +
                "    \"password\": \"$pass\",\n" +
                "    \"msisdn\": \"$msisdn\",\n" +
                "    \"requestId\": \"$reqeust\"\n" +
                "}";

                string _user = CommonFunction.getParamObjFromRedis(_redis, "TOPUP_WALLET_CHECK_USER", "TOPUP_WALLET_CHECK_USER", "SYSTEM").values;
                string _pass = CommonFunction.getParamObjFromRedis(_redis, "TOPUP_WALLET_CHECK_PASS", "TOPUP_WALLET_CHECK_PASS", "SYSTEM").values;
                string _url = CommonFunction.getParamObjFromRedis(_redis, "TOPUP_WALLET_CHECK_URL", "TOPUP_WALLET_CHECK_URL", "SYSTEM").values;

                string _accessKey = Sha256Hash(_pass + reqeust);

                request = request.Replace("$user", _user);
                request = request.Replace("$pass", _accessKey);
                request = request.Replace("$msisdn", msisdn);
                request = request.Replace("$reqeust", reqeust);

                _log.Info("Request :" + reqeust + ", msisdn: " + msisdn);

                string response = "{\n" +
"    \"status\": \"200\",\n" +
"    \"timestamp\": \"2022-02-24T05:51:56.800\",\n" +
"    \"message\": \"OK\",\n" +
"    \"result\": {\n" +
"        \"accountState\": 1,\n" +
"        \"role\": \"EU\",\n" +
"        \"msisdn\": \"50912345678\",\n" +
"        \"registerDate\": \"2022-01-27 22:43:01\"\n" +
"    }\n" +
"}";
                _log.Info("Response :" + reqeust + ": " + response);
                walletCheckExists _responseObj = JsonConvert.DeserializeObject<walletCheckExists>(response);
                if (_responseObj.Status  == "200")
                {
                    // AccountState is compared as text, so the numeric 1 in the JSON must arrive
                    // as the string "1" after deserialization for this branch to match.
                    if(_responseObj.Result.AccountState== "1" && _responseObj.Result.Role == "EU")
                    {
                        result = "1";
                    }
                    else if(_responseObj.Result.AccountState == "-1")
                    {
                        result = "2";
                    }    
                    else
                    {
                        result = "3";
                    }    
                   
                }

            }
            catch (Exception)
            {

            }
            return result;
        }

        /// <summary>
        /// Posts a UTF-8 JSON body and blocks until the reply arrives, with a five-minute limit. A
        /// success status returns the body. Any other status returns the status name, such as
        /// "NotFound" or "InternalServerError", so callers must tell the two apart by content.
        /// Network errors and timeouts are not caught and surface wrapped in an AggregateException
        /// from .Result.
        /// </summary>
        public static string SendPost(string url, string str, ILog _log)
        {
            _log.Info("start port URL: " + url);
            _log.Info("Reqeust: " + str);

            StringContent stringContent = new StringContent(str, System.Text.Encoding.UTF8, "application/json");
            using (HttpClient httpClient = new HttpClient())
            {
                TimeSpan _timeOut = new TimeSpan(0, 5, 0);
                httpClient.Timeout = _timeOut;
                HttpResponseMessage response = httpClient.PostAsync(url, stringContent).Result;
                if (response.IsSuccessStatusCode)
                {
                    string responseStr = response.Content.ReadAsStringAsync().Result;
                    _log.Info("Response: " + responseStr);
                    return responseStr;
                }
                else
                {
                    _log.Info("Post not succssss: " + response.IsSuccessStatusCode.ToString());
                    return response.StatusCode.ToString();
                }
            }
        }

        /// <summary>
        /// Posts raw XML and returns the response body, or an empty string on any failure. That
        /// includes a non-numeric timeout and an error status, since GetResponse throws
        /// WebException for the latter. The timeout string is in milliseconds: "30000" allows 30
        /// seconds.
        /// </summary>
        public static string sendPostXML(string api_path, string timeout, string xml)
        {
            string data = "";
            try
            {
                HttpWebRequest req = (HttpWebRequest)WebRequest.Create(api_path);

                byte[] bytes = System.Text.Encoding.UTF8.GetBytes(xml);
                req.ContentType = "text/xml; encoding='utf-8'";
                req.ContentLength = bytes.Length;
                req.Method = "POST";
                req.Timeout = Convert.ToInt32(timeout);
                // The body must be fully written and the stream closed before GetResponse is
                // called; ContentLength comes from the same byte array, so the declared length
                // matches what is sent.
                System.IO.Stream requestStream = req.GetRequestStream();
                requestStream.Write(bytes, 0, bytes.Length);
                requestStream.Close();

                using HttpWebResponse response = (HttpWebResponse)req.GetResponse();
                using System.IO.Stream responseStream = response.GetResponseStream();
                using System.IO.StreamReader readStream = new System.IO.StreamReader(responseStream);
                data = readStream.ReadToEnd();
            }
            catch (Exception)
            {

            }
            return data;
        }

        /// <summary>
        /// Writes t followed by a newline to fileName, replacing any existing content. Failures to
        /// open and to write are caught separately and either returns false; true means the write
        /// and the closing of the writer both completed without an exception.
        /// </summary>
        public static bool WriteTextFile(string fileName, string t)
        {
            TextWriter tsw;
            try
            {
                tsw = new StreamWriter(fileName);
            }
            catch (Exception)
            {
                return false;
            }
            try
            {

                using (tsw)
                {
                    tsw.WriteLine(t);
                }
            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// lấy kí tự trong giữa 2 kí tự
        /// </summary>
        public static string subStrBetween(string STR, string FirstString, string LastString)
        {
            // Uses the first occurrence of each delimiter: "a[bc]d" with "[" and "]" gives Pos1 2
            // and Pos2 4, so the result is "bc". If the last delimiter is missing or comes before
            // the first, the length is negative and Substring throws ArgumentOutOfRangeException.
            int Pos1 = STR.IndexOf(FirstString) + FirstString.Length;
            int Pos2 = STR.IndexOf(LastString);
            return STR.Substring(Pos1, Pos2 - Pos1);
        }


        public static string stringRemoveFrom0ToString(string STR, string Stringkey)
        {
            // Drops everything up to and including the first occurrence: "key=value" with "="
            // gives Pos1 4 and returns "value". When the key is absent, Pos1 is its length minus
            // one, so a one-character key leaves the string unchanged.
            int Pos1 = STR.IndexOf(Stringkey) + Stringkey.Length;
            return STR.Remove(0, Pos1);
        }

        public static string stringGet1CharFirstString(string STR, string Stringkey)
        {
            // Returns the single character just before the first occurrence: "ab:c" with ":" gives
            // Pos1 2 and returns "b". A key at position 0, or an absent key, gives a negative
            // start and throws ArgumentOutOfRangeException.
            int Pos1 = STR.IndexOf(Stringkey);
            return STR.Substring((Pos1 - 1), 1);
        }


        /// <summary>
        /// Hashes the UTF-8 bytes of the input and returns 64 lowercase hex characters;
        /// topupToWallet and checkExistsWallet use it to build their access keys.
        /// </summary>
        public static string Sha256Hash(string rawData)
        {
            // Create a SHA256   
            using (SHA256 sha256Hash = SHA256.Create())
            {
                // ComputeHash - returns byte array  
                byte[] bytes = sha256Hash.ComputeHash(Encoding.UTF8.GetBytes(rawData));

                // Convert byte array to a string   
                StringBuilder builder = new StringBuilder();
                for (int i = 0; i < bytes.Length; i++)
                {
                    // "x2" pads each byte to two lowercase digits, so 0x0a becomes "0a" and the
                    // output length is fixed.
                    builder.Append(bytes[i].ToString("x2"));
                }
                return builder.ToString();
            }
        }
        /// <summary>
        /// Encodes the UTF-8 bytes of the text, e.g. "abc" becomes "YWJj".
        /// </summary>
        public static string Base64Encode(string plainText)
        {
            return Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(plainText));
        }

        /// <summary>
        /// Keys an HMAC-SHA256 with the ASCII bytes of key, hashes the ASCII bytes of input and
        /// returns 64 lowercase hex characters. Sha256Hash uses UTF-8; here, characters outside
        /// ASCII become '?' before hashing.
        /// </summary>
        public static string HMACSHA256Encode(String input, string key)
        {
            using HMACSHA256 sha256 = new HMACSHA256(Encoding.ASCII.GetBytes(key));

            using (MemoryStream stream = new MemoryStream(Encoding.ASCII.GetBytes(input)))
            {
                return byteToHex(sha256.ComputeHash(stream));
            }
        }
        /// <summary>
        /// BitConverter writes "0A-1B"; removing the dashes and lowering the case gives "0a1b", the
        /// same style as Sha256Hash's output.
        /// </summary>
        private static string byteToHex(byte[] hash)
        {
            //convert the byte array into a Hexadecimal string
            return BitConverter.ToString(hash).Replace("-", "").ToLower();
        }


        /// <summary>
        /// Produces uppercase hex, e.g. {0x0a, 0xff} gives "0AFF". Sha256Hash and byteToHex produce
        /// lowercase, so results from the two styles compare unequal as plain strings.
        /// </summary>
        public static string ByteArrayToHexString(byte[] ba)
        {
            // The capacity is two characters per byte, so the builder never has to grow.
            StringBuilder hex = new StringBuilder(ba.Length * 2);
            foreach (byte b in ba)
                hex.AppendFormat("{0:X2}", b);
            return hex.ToString();
        }
    }
}
