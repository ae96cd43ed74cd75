/*
 * Authenticates callers by token, reads cached settings and lookup records from Redis, validates
 * lottery ticket orders, and calls external charging, top-up and wallet services. Session tokens
 * come from createToken, which stores each token record with an expiry. checkToken first tries the
 * token as a partner token and then looks it up as a session token, pushing its expiry forward
 * each time it passes. Most settings come from getParamObjFromRedis under "SYSTEM" keys, and a
 * missing or unreadable entry falls back to an empty object instead of throwing. The gateway
 * methods build SOAP or JSON payloads, send them through sendPostXML or SendPost, and turn the
 * replies into short string result codes.
 */
using CommonObj.common;
using CommonObj.lotoModel;
using CommonObj.model;
using log4net;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Xml;

namespace CommonObj.common
{
    /// <summary>
    /// Stateless static helpers; every method gets its Redis connection and logger as arguments, so
    /// nothing is shared between calls except what is stored in Redis.
    /// </summary>
    public class CommonFunction_main
    {
        /// <summary>
        /// Returns a new random GUID in its default hyphenated 36-character form.
        /// </summary>
        public static string getGuiId()
        {
            return Guid.NewGuid().ToString();
        }

        /// <summary>
        /// Creates a session token and stores its record under the token text in the token
        /// database. The record keeps the random key, the token built from it and the caller's
        /// details, so checkToken can later decrypt the token with that key and compare the result.
        /// </summary>
        public static tokenObj createToken(redisConnection _redis, string user, string pass, string channel, string type, string msisdn, string role)
        {
            tokenObj _obj = new tokenObj();
            var key = Guid.NewGuid().ToString();
            // The GUID is encrypted with itself as the key, so decrypting the token with the
            // stored key should give the key back. firstCheckToken and checkToken both test
            // exactly that.
            var token = CustomEncryption.Encrypt(key, key);
            _obj.key = key;
            _obj.token = token;
            _obj.users = user;
            _obj.password = pass;
            _obj.channel = channel;
            _obj.type = type;
            _obj.msisdn = msisdn;
            _obj.role = role;
            // Starts from the connection's default lifetime. A configured TOKEN_TIME_OUT replaces
            // it only when it parses and is greater than zero.
            var timeout = _redis.TOKEN_TIMEOUT_DEFAULT;
            try
            {
                // A missing entry yields a null values string, which Convert.ToInt32 turns into 0,
                // so the default is kept. A non-numeric value throws, is swallowed by the empty
                // catch, and the default is also kept.
                int _timeout = Convert.ToInt32(getParamObjFromRedis(_redis, "TOKEN_TIME_OUT", "TOKEN_TIME_OUT", "SYSTEM").values);
                if (_timeout > 0)
                {
                    timeout = _timeout;
                }
            }
            catch (Exception ex)
            {
            }
            // The lifetime is in seconds, so a setting of 1800 gives a 30-minute expiry.
            TimeSpan timeOutToken = new TimeSpan(0, 0, timeout);
            // checkToken reads this value back with JsonConvert into tokenObj, so whatever
            // tokenObj.ToString produces must be JSON in that shape.
            _redis.setByKey(_redis.DB_INDEX_TOKEN, token, _obj.ToString(), timeOutToken);
            return _obj;
        }

        /// <summary>
        /// Removes the stored record for the token and always returns true, whether or not the key
        /// existed.
        /// </summary>
        public static bool dellToken(redisConnection _redis, string _token)
        {
            _redis.delByKey(_redis.DB_INDEX_TOKEN, _token);
            return true;
        }

        /// <summary>
        /// Rewrites an existing token record under its token with a fresh lifetime, for example
        /// after its fields were changed.
        /// </summary>
        public static bool setToken(redisConnection _redis, tokenObj _tokenObj)
        {
            // Unlike createToken, this lookup is not wrapped in a try block, so a non-numeric
            // TOKEN_TIME_OUT throws out of setToken. A missing one becomes 0 and selects the
            // default below.
            int _timeout = Convert.ToInt32(getParamObjFromRedis(_redis, "TOKEN_TIME_OUT", "TOKEN_TIME_OUT", "SYSTEM").values);
            TimeSpan timeOutToken = new TimeSpan(0, 0, _timeout > 0 ? _timeout : _redis.TOKEN_TIMEOUT_DEFAULT);
            _redis.setByKey(_redis.DB_INDEX_TOKEN, _tokenObj.token, _tokenObj.ToString(), timeOutToken);
            return true;
        }

        /// <summary>
        /// Same as the other createToken overload, except that it also attaches an arbitrary object
        /// to the record. The object is stored and returned wherever tokenObj serialization carries
        /// it.
        /// </summary>
        public static tokenObj createToken(redisConnection _redis, string user, string pass, string channel, string type, string msisdn, string role, object _obj)
        {
            tokenObj _tokenObj = new tokenObj();
            var key = Guid.NewGuid().ToString();

            var token = CustomEncryption.Encrypt(key, key);
            _tokenObj.key = key;
            _tokenObj.token = token;
            _tokenObj.users = user;
            _tokenObj.password = pass;
            _tokenObj.channel = channel;
            _tokenObj.type = type;
            _tokenObj.msisdn = msisdn;
            _tokenObj.role = role;
            // Attached before the record is serialized, so it is saved in Redis together with the
            // rest of the token.
            _tokenObj.obj = _obj;
            var timeout = _redis.TOKEN_TIMEOUT_DEFAULT;
            try
            {
                int _timeout = Convert.ToInt32(getParamObjFromRedis(_redis, "TOKEN_TIME_OUT", "TOKEN_TIME_OUT", "SYSTEM").values);
                if (_timeout > 0)
                {
                    timeout = _timeout;
                }
            }
            catch (Exception ex)
            {
            }
            TimeSpan timeOutToken = new TimeSpan(0, 0, timeout);
            _redis.setByKey(_redis.DB_INDEX_TOKEN, token, _tokenObj.ToString(), timeOutToken);
            return _tokenObj;
        }

        /// <summary>
        /// Decrypts a token with the given key and returns the plaintext. It returns "" for a null
        /// or empty token and also when decryption throws, so callers treat an empty result as a
        /// failed check.
        /// </summary>
        public static string decryptToken(string token, string key, ILog _log)
        {
            string plaintext = "";
            try
            {
                // This early return skips the result log below and never reaches the decrypt call.
                if (string.IsNullOrEmpty(token))
                {
                    return plaintext;
                }
                plaintext = CustomEncryption.Decrypt(token, key);
            }
            catch (Exception ex)
            {
                _log.Info("Loi khi check token: " + ex.Message, ex);
            }
            // Logs only whether decryption gave any text, not the plaintext itself.
            _log.Info("Decrypt toke:  " + token + " decrypted:" + (!string.IsNullOrEmpty(plaintext)).ToString());

            return plaintext;
        }

        /// <summary>
        /// Accepts a token that decrypts, under the shared KEY_ENCRYPT setting, to
        /// "partnerCode_channelCode_user_password". It matches all four parts against the channel
        /// record cached for that code and then checks the caller's IP.
        /// </summary>
        public static bool checkPartnerToken(string token, string channel, string clientIp, redisConnection _redis, ILog _log)
        {
            bool isAuth = false;
            try
            {
                // All partners share this one key; there is no per-partner key.
                var _keyEncryptPartner = getParamObjFromRedis(_redis, "KEY_ENCRYPT", "KEY_ENCRYPT", "SYSTEM").values;
                string _plaintext = decryptToken(token, _keyEncryptPartner, _log);
                _log.Info("checkPartnerToken: decrypted:" + (!string.IsNullOrEmpty(_plaintext)).ToString());
                if (string.IsNullOrEmpty(_plaintext))
                {
                    isAuth = false;
                }
                else
                {
                    // The plaintext must have at least four underscore-separated parts, and none
                    // of the parts may contain an underscore. With fewer parts, indexing throws
                    // and the catch below returns false.
                    var partnerCode = _plaintext.Split('_')[0];
                    var code = _plaintext.Split('_')[1];
                    var user = _plaintext.Split('_')[2];
                    var pass = _plaintext.Split('_')[3];
                    _log.Info("checkPartnerToken: partnerCode: " + partnerCode + " code:" + code + " user:" + user);
                    var _channelObj = getChannelObjFromRedis(_redis, code);
                    // The channel code inside the token must also equal the channel the request
                    // claims. A token issued for one channel is rejected on another even if its
                    // credentials are valid.
                    if (_channelObj.partnerCode == partnerCode && _channelObj.usersName == user && _channelObj.password == pass && code == channel)
                    {
                        // A list of exactly "*" allows any client address.
                        if (_channelObj.listIp == "*")
                        {
                            isAuth = true;
                        }
                        else
                        {
                            if (_channelObj.listIp.IndexOf("," + clientIp + ",") >= 0)
                            {
                                isAuth = true;
                            }
                            else
                            {
                                isAuth = false;
                            }
                        }
                    }
                    else
                    {
                        _log.Info("_channelObj.partnerCode== partnerCode && _channelObj.usersName==user && _channelObj.password==pass && code== channel bi sau. Hay kiem tra lai ");
                        isAuth = false;
                    }
                }
            }
            catch (Exception ex)
            {
                // This also catches a channel record whose fields are null, such as a null listIp,
                // which makes IndexOf throw.
                _log.Info("Loi khi check token partner: " + ex.Message, ex);
                isAuth = false;
            }
            _log.Info("Ket qua check checkPartnerToken : " + isAuth.ToString());
            return isAuth;
        }

        /// <summary>
        /// Checks that the token decrypts, under the record's own key, back to that key, which is
        /// the shape createToken gives every session token. It does not touch Redis, and it returns
        /// false on any error.
        /// </summary>
        public static bool firstCheckToken(tokenObj _tokenObj, string token, ILog _log)
        {
            bool isAuth = false;
            try
            {
                // A null _tokenObj also throws here and ends in the catch with false.
                string plaintext = CustomEncryption.Decrypt(token, _tokenObj.key);
                if (string.IsNullOrEmpty(plaintext))
                {
                    _log.Info("Token :" + token + "da bi sua doi roi nhe. Co hacker");
                    isAuth = false;
                }
                else
                {
                    // The plaintext equals the key only for a token made by Encrypt(key, key) with
                    // this record's key.
                    if (plaintext == _tokenObj.key)
                    {
                        isAuth = true;
                    }
                    else
                    {
                        isAuth = false;
                    }
                }
            }
            catch (Exception ex)
            {
                _log.Info("Loi khi check token: " + ex.Message, ex);
                isAuth = false;
            }
            return isAuth;
        }

        /// <summary>
        /// Same check as the overload above, but without logging.
        /// </summary>
        public static bool firstCheckToken(tokenObj _tokenObj, string token)
        {
            bool isAuth = false;
            try
            {
                string plaintext = CustomEncryption.Decrypt(token, _tokenObj.key);
                if (string.IsNullOrEmpty(plaintext))
                {
                    isAuth = false;
                }
                else
                {
                    if (plaintext == _tokenObj.key)
                    {
                        isAuth = true;
                    }
                    else
                    {
                        isAuth = false;
                    }
                }
            }
            catch (Exception ex)
            {
                isAuth = false;
            }
            return isAuth;
        }

        /// <summary>
        /// Full request authentication. It tries the partner-token path first. Otherwise it
        /// requires a live session record for the token, a decrypt that gives back the stored key,
        /// and a matching channel. On success it renews the token's expiry, giving a sliding
        /// session lifetime.
        /// </summary>
        public static bool checkToken(string clientIp, string token, string channel, redisConnection _redis, ILog _log)
        {
            bool isAuth = false;
            try
            {
                // Partner tokens are not stored in Redis, so they pass here without an existence
                // check and without any expiry being renewed.
                if (checkPartnerToken(token, channel, clientIp, _redis, _log))
                {
                    _log.Info("the token: " + token + "la mot partner va da xac thuc thong tin dung");
                    isAuth = true;
                    return isAuth;
                }

                // An expired or deleted session token fails at this point.
                if (!_redis.existsByKey(_redis.DB_INDEX_TOKEN, token))
                {
                    isAuth = false;
                    _log.Info("The token: " + token + " is not exits in redis select 1");
                    return isAuth;
                }
                // The stored JSON supplies the per-token key that decryptToken needs. A value that
                // does not deserialize throws, and the outer catch leaves the result false.
                var _tokenObj = JsonConvert.DeserializeObject<tokenObj>(_redis.getByKey(_redis.DB_INDEX_TOKEN, token));
                string plaintext = decryptToken(token, _tokenObj.key, _log);
                // A stored token that no longer decrypts with its own key is deleted right away,
                // so the next request fails at the existence check.
                if (string.IsNullOrEmpty(plaintext))
                {
                    isAuth = false;
                    _log.Info("The token: " + token + " have change");
                    _redis.delByKey(_redis.DB_INDEX_TOKEN, token);
                    return isAuth;
                }
                else
                {
                    // The key matches, but a token created for one channel is refused on any
                    // other.
                    if (plaintext == _tokenObj.key && channel == _tokenObj.channel)
                    {
                        isAuth = true;
                        // Uses the same TOKEN_TIME_OUT rule as createToken: a positive configured
                        // value in seconds, otherwise the connection's default.
                        var timeout = _redis.TOKEN_TIMEOUT_DEFAULT;
                        try
                        {
                            int _timeout = Convert.ToInt32(getParamObjFromRedis(_redis, "TOKEN_TIME_OUT", "TOKEN_TIME_OUT", "SYSTEM").values);
                            if (_timeout > 0)
                            {
                                timeout = _timeout;
                            }
                        }
                        catch (Exception ex)
                        {
                        }
                        TimeSpan timeOutToken = new TimeSpan(0, 0, timeout);
                        // Only the expiry is reset here; the stored record is left unchanged.
                        _redis.setKeyTimeOut(_redis.DB_INDEX_TOKEN, token, timeOutToken);
                        return isAuth;
                    }
                    else
                    {
                        isAuth = false;
                        _log.Info("Decode token success but content invalid");
                        return isAuth;
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception leaves isAuth false. Only this fall-through path reaches the final
                // result log; the explicit returns above skip it.
                _log.Info("Lôi khi checkToken " + ex.Message, ex);
            }
            _log.Info("Ket qua Authen " + isAuth.ToString());
            return isAuth;
        }
        /// <summary>
        /// Same flow as the other checkToken overload, but it also returns the session record
        /// through _outTokenObj when a session token passes.
        /// </summary>
        public static bool checkToken(string clientIp, string token, string channel, redisConnection _redis, ILog _log, out tokenObj _outTokenObj)
        {
            bool isAuth = false;
            // Set to null first so that every path, including the catch, leaves the out value
            // defined.
            _outTokenObj = null;
            try
            {
                if (checkPartnerToken(token, channel, clientIp, _redis, _log))
                {
                    _log.Info("the token: " + token + "la mot partner va da xac thuc thong tin dung");
                    isAuth = true;
                    // On the partner path the result is true while _outTokenObj stays null, so
                    // callers must not assume a record whenever the method returns true.
                    return isAuth;
                }

                if (!_redis.existsByKey(_redis.DB_INDEX_TOKEN, token))
                {
                    isAuth = false;
                    _log.Info("The token: " + token + " is not exits in redis select 1");
                    return isAuth;
                }
                var _tokenObj = JsonConvert.DeserializeObject<tokenObj>(_redis.getByKey(_redis.DB_INDEX_TOKEN, token));
                string plaintext = decryptToken(token, _tokenObj.key, _log);
                if (string.IsNullOrEmpty(plaintext))
                {
                    isAuth = false;
                    _log.Info("The token: " + token + " have change");
                    _redis.delByKey(_redis.DB_INDEX_TOKEN, token);
                    return isAuth;
                }
                else
                {
                    if (plaintext == _tokenObj.key && channel == _tokenObj.channel)
                    {
                        isAuth = true;
                        var timeout = _redis.TOKEN_TIMEOUT_DEFAULT;
                        try
                        {
                            int _timeout = Convert.ToInt32(getParamObjFromRedis(_redis, "TOKEN_TIME_OUT", "TOKEN_TIME_OUT", "SYSTEM").values);
                            if (_timeout > 0)
                            {
                                timeout = _timeout;
                            }
                        }
                        catch (Exception ex)
                        {
                        }
                        TimeSpan timeOutToken = new TimeSpan(0, 0, timeout);
                        _redis.setKeyTimeOut(_redis.DB_INDEX_TOKEN, token, timeOutToken);
                        // Handed out only after the key and channel checks pass and the expiry has
                        // been renewed.
                        _outTokenObj = _tokenObj;
                        return isAuth;
                    }
                    else
                    {
                        isAuth = false;
                        _log.Info("Decode token success but content invalid");
                        return isAuth;
                    }
                }
            }
            catch (Exception ex)
            {
                _log.Info("Lôi khi checkToken " + ex.Message, ex);
            }
            _log.Info("Ket qua Authen " + isAuth.ToString());
            return isAuth;
        }

        /// <summary>
        /// Reads a parameter stored as JSON under
        /// "PARAM_&lt;code&gt;_&lt;codeGroup&gt;_&lt;channel&gt;". For example, ("TOKEN_TIME_OUT",
        /// "TOKEN_TIME_OUT", "SYSTEM") reads PARAM_TOKEN_TIME_OUT_TOKEN_TIME_OUT_SYSTEM.
        /// </summary>
        public static paramObj getParamObjFromRedis(redisConnection _redis, string code, string codeGroup, string channel)
        {
            paramObj _obj = new paramObj();
            try
            {
                // If the key is absent, deserializing null throws. The catch then returns the
                // empty paramObj created above, so callers receive an object rather than null.
                _obj = JsonConvert.DeserializeObject<paramObj>(_redis.getByKey(_redis.DB_INDEX_PARAM_CAMPAIGN, "PARAM_" + code + "_" + codeGroup + "_" + channel));
            }
            catch (Exception ex)
            {
            }
            return _obj;
        }
        /// <summary>
        /// Looks up a blacklist entry stored under
        /// "BLACK_&lt;type&gt;_&lt;serviceId&gt;_&lt;msisdn&gt;". It returns null when nothing is
        /// stored, an empty blacklistObj when the stored text cannot be parsed, and the parsed
        /// entry otherwise.
        /// </summary>
        public static blacklistObj getBlackListFromRedis(redisConnection _redis, string type, string serviceId, string msisdn)
        {
            blacklistObj _obj = new blacklistObj();
            try
            {
                var _data = _redis.getByKey(_redis.DB_INDEX_BLACKLIST, "BLACK_" + type + "_" + serviceId + "_" + msisdn);
                // Null here is the "not blacklisted" signal. It differs from the empty object
                // returned when parsing fails, so callers should test for null.
                if (string.IsNullOrEmpty(_data))
                {
                    return null;
                }
                _obj = JsonConvert.DeserializeObject<blacklistObj>(_data);
            }
            catch (Exception ex)
            {
            }
            return _obj;
        }

        /// <summary>
        /// Reads a channel's settings stored under "CHANNEL_&lt;channel&gt;". It returns an empty
        /// channelObj when the key is missing or unreadable; checkPartnerToken uses it for partner
        /// credentials and the IP list.
        /// </summary>
        public static channelObj getChannelObjFromRedis(redisConnection _redis, string channel)
        {
            channelObj _obj = new channelObj();
            try
            {
                // An empty channelObj keeps default field values, so a lookup for an unknown
                // channel compares against those defaults instead of failing early.
                _obj = JsonConvert.DeserializeObject<channelObj>(_redis.getByKey(_redis.DB_INDEX_PARAM_CAMPAIGN, "CHANNEL_" + channel));
            }
            catch (Exception ex)
            {
            }
            return _obj;
        }

        /// <summary>
        /// Reads the current term record for a game stored under "TERM_&lt;gameId&gt;". It returns
        /// an empty termObj when the key is missing or unreadable.
        /// </summary>
        public static termObj getTermObjObjFromRedis(redisConnection _redis, string gameId)
        {
            termObj _obj = new termObj();
            try
            {
                _obj = JsonConvert.DeserializeObject<termObj>(_redis.getByKey(_redis.DB_INDEX_PARAM_CAMPAIGN, "TERM_" + gameId));
            }
            catch (Exception ex)
            {
            }
            return _obj;
        }

        /// <summary>
        /// Returns the message text for an error code in the requested language. The record is read
        /// from "ERRCODE_WEB_&lt;errCode&gt;", and the language picks field msg0 to msg5. It
        /// returns "" when the record is missing or unreadable.
        /// </summary>
        public static string getErrCodeObjFromRedis(redisConnection _redis, string channel, string errCode, string langauge)
        {
            var _channel = "WEB";
            var _langauge = "0";
            // A null or empty language falls back to "0", so msg0 is the default text.
            if (!string.IsNullOrEmpty(langauge))
            {
                _langauge = langauge;
            }
            string _msg = "";
            errCodeObj _obj = new errCodeObj();
            try
            {
                // The key always uses the fixed "WEB" value held in _channel.
                _obj = JsonConvert.DeserializeObject<errCodeObj>(_redis.getByKey(_redis.DB_INDEX_PARAM_CAMPAIGN, "ERRCODE_" + _channel + "_" + errCode));
                // Languages "0" to "5" map to msg0 to msg5. Any other value, such as "9", also
                // falls to msg0 in the final else.
                if (_langauge == "0")
                {
                    _msg = _obj.msg0;
                }
                else if (_langauge == "1")
                {
                    _msg = _obj.msg1;
                }
                else if (_langauge == "2")
                {
                    _msg = _obj.msg2;
                }
                else if (_langauge == "3")
                {
                    _msg = _obj.msg3;
                }
                else if (_langauge == "4")
                {
                    _msg = _obj.msg4;
                }
                else if (_langauge == "5")
                {
                    _msg = _obj.msg5;
                }
                else
                {
                    _msg = _obj.msg0;
                }
            }
            catch (Exception ex)
            {
            }
            return _msg;
        }

        /// <summary>
        /// Returns msg0 of the error record stored under "ERRCODE_&lt;channel&gt;_&lt;errCode&gt;",
        /// or "" when the record is missing or unreadable. Unlike the language overload, this one
        /// uses the channel argument in the key.
        /// </summary>
        public static string getErrCodeObjFromRedis(redisConnection _redis, string channel, string errCode)
        {
            string _msg = "";
            errCodeObj _obj = new errCodeObj();
            try
            {
                _obj = JsonConvert.DeserializeObject<errCodeObj>(_redis.getByKey(_redis.DB_INDEX_PARAM_CAMPAIGN, "ERRCODE_" + channel + "_" + errCode));
                // A missing record makes the deserialize throw first, so this line is skipped and
                // _msg stays "".
                _msg = _obj.msg0;
            }
            catch (Exception ex)
            {
            }
            return _msg;
        }
        /// <summary>
        /// Validates a ticket order and adds up its stake. It returns false on the first bad
        /// ticket. Because totalMoney is only meaningful when the result is true, it may hold a
        /// partial sum after a false return.
        /// </summary>
        public static bool checkTicket(buyTicketObj _obj, out long totalMoney)
        {
            // Set before anything else so the out value is defined on every return path, including
            // the catch.
            totalMoney = 0;
            try
            {
                var _gameId = _obj.gameId;
                int _gameIdTemp;
                // gameId is a string in the order object, so it must parse as an integer before
                // the range check.
                if (!int.TryParse(_gameId, out _gameIdTemp))
                {
                    return false;
                }

                // Only game ids 4 to 9 are accepted. The length rules below come in pairs: 4 and 7
                // use two digits, 5 and 8 use four, and 6 and 9 use three.
                if (_gameIdTemp < 4 || _gameIdTemp > 9)
                {
                    return false;
                }
                // A null ticket list throws here and the catch returns false. An empty list passes
                // and returns true with a total of 0.
                foreach (ticketObj _ticketObj in _obj.ticket)
                {
                    var _codeTiket = _ticketObj.code;
                    int _ticketTemp;
                    // The number is parsed only to prove the code is numeric. The length check
                    // below uses the original text, so leading zeros count; "07" is a valid
                    // two-digit code.
                    if (!int.TryParse(_codeTiket, out _ticketTemp))
                    {
                        return false;
                    }
                    // These checks compare the original gameId text, not the parsed number.
                    if (_gameId == "4" || _gameId == "7")
                    {
                        if (_codeTiket.Length != 2)
                        {
                            return false;
                        }
                    }
                    if (_gameId == "5" || _gameId == "8")
                    {
                        if (_codeTiket.Length != 4)
                        {
                            return false;
                        }
                    }
                    if (_gameId == "6" || _gameId == "9")
                    {
                        if (_codeTiket.Length != 3)
                        {
                            return false;
                        }
                    }

                    long _moneyTemp = 0;
                    // The stake must parse as a long and be greater than zero. For example,
                    // tickets of "1000" and "500" give totalMoney 1500, while "0", "-5" or "abc"
                    // reject the whole order.
                    if (long.TryParse(_ticketObj.money, out _moneyTemp))
                    {
                        if (_moneyTemp > 0)
                        {
                            totalMoney += _moneyTemp;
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
            catch (Exception ex)
            {
                // Any unexpected error, such as a null ticket entry, counts as an invalid order.
                return false;
            }
            return true;
        }


        /// <summary>
        /// Asks the SOAP billing gateway which package a subscriber has. It returns the seventh
        /// '|'-separated field of the reply in upper case. It returns "UNKNOW" when the call, the
        /// parsing or the gateway reports a failure.
        /// </summary>
        public static string chargeGWGetPackage(redisConnection _redis, string reqeust, string msisdn, ILog _log)
        {
            // This default survives every failure path, and the ToUpper at the end turns it into
            // "UNKNOW".
            var result = "unknow";

            try
            {
                string _request = "<soapenv:Envelope xmlns:soapenv=\"http://schemas.xmlsoap.org/soap/envelope/\" xmlns:web=\"http://webservice.bccsgw.norrodor.com/\">\n" +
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
                // The gateway receives the number without a leading "509" prefix. For example,
                // "50912345678" becomes "12345678". Numbers of three characters or fewer are sent
                // as they are.
                string _msisdnTemp = msisdn;
                if (msisdn.Length > 3)
                {
                    if (msisdn.Substring(0, 3) == "509")
                    {
                        _msisdnTemp = msisdn.Substring(3, (msisdn.Length - 3));
                    }
                }

                string _wscode = CommonFunction.getParamObjFromRedis(_redis, "CHARGE_BASIC_WSCODE", "CHARGE_BASIC_WSCODE", "SYSTEM").values;
                string _shortCode = CommonFunction.getParamObjFromRedis(_redis, "MT_SHORT_CODE", "MT_SHORT_CODE", "SYSTEM").values;
                string _userName = CommonFunction.getParamObjFromRedis(_redis, "CHARGE_BASIC_USER", "CHARGE_BASIC_USER", "SYSTEM").values;
                string _pass = CommonFunction.getParamObjFromRedis(_redis, "CHARGE_BASIC_PASS", "CHARGE_BASIC_PASS", "SYSTEM").values;
                string _urlPost = CommonFunction.getParamObjFromRedis(_redis, "CHARGE_BASIC_URL", "CHARGE_BASIC_URL", "SYSTEM").values;

                string _requestXml = _request.Replace("#username#", _userName);
                _requestXml = _requestXml.Replace("#password#", _pass);
                _requestXml = _requestXml.Replace("#msisdn#", _msisdnTemp);
                _log.Info("Request :" + reqeust + ", msisdn: " + _msisdnTemp);
                _log.Info("View of request :" + reqeust);
                // The timeout is in milliseconds, so "300000" allows up to five minutes.
                // sendPostXML returns "" on any failure, which skips the parsing below.
                var _response = sendPostXML(_urlPost, "300000", _requestXml);
                _log.Info("Response :" + reqeust + ": " + _response);
                // The value "-2000" is a local placeholder and is overwritten as soon as a
                // response parses.
                string _error = "-2000";
                if (!string.IsNullOrEmpty(_response))
                {
                    System.Xml.XmlDocument _xmlDocumentResp = new XmlDocument();
                    _xmlDocumentResp.LoadXml(_response);
                    // If the reply has no error, description or return element, Item(0) is null,
                    // the InnerText access throws, and the catch keeps the default result.
                    _error = _xmlDocumentResp.GetElementsByTagName("error").Item(0).InnerText;
                    var _description = _xmlDocumentResp.GetElementsByTagName("description").Item(0).InnerText;
                    if (_error == "0")
                    {
                        var _returnValue = _xmlDocumentResp.GetElementsByTagName("return").Item(0).InnerText;
                        _log.Info("ressult view :" + _returnValue);
                        // The package name is the seventh field of the '|'-separated return value.
                        // A reply with fewer than seven fields throws and keeps the default.
                        result = _returnValue.Split('|')[6];
                        _log.Info("The packet of msisdn :" + _msisdnTemp + " is: " + result);
                    }
                }
            }
            catch (Exception ex)
            {

            }
            // The result is upper-cased on every path, so callers compare against upper-case
            // package names.
            return result.ToUpper();
        }

        /// <summary>
        /// Charges money to a subscriber's basic account through the SOAP gateway. It returns "0"
        /// on success, "21" or "1" for the two gateway codes mapped below, and "-2" for every other
        /// outcome, including network and parsing failures.
        /// </summary>
        public static string chargeGW(redisConnection _redis, string reqeust, string msisdn, string money, ILog _log)
        {
            // The result stays "-2" when the response is empty, the gateway error element is not
            // "0", or anything throws.
            var result = "-2";

            try
            {
                string _request = "<soapenv:Envelope xmlns:soapenv=\"http://schemas.xmlsoap.org/soap/envelope/\" xmlns:web=\"http://webservice.bccsgw.norrodor.com/\">\n" +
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
                        _msisdnTemp = msisdn.Substring(3, (msisdn.Length - 3));
                    }
                }

                string _wscode = CommonFunction.getParamObjFromRedis(_redis, "CHARGE_BASIC_WSCODE", "CHARGE_BASIC_WSCODE", "SYSTEM").values;
                string _shortCode = CommonFunction.getParamObjFromRedis(_redis, "MT_SHORT_CODE", "MT_SHORT_CODE", "SYSTEM").values;
                string _userName = CommonFunction.getParamObjFromRedis(_redis, "CHARGE_BASIC_USER", "CHARGE_BASIC_USER", "SYSTEM").values;
                string _pass = CommonFunction.getParamObjFromRedis(_redis, "CHARGE_BASIC_PASS", "CHARGE_BASIC_PASS", "SYSTEM").values;
                string _urlPost = CommonFunction.getParamObjFromRedis(_redis, "CHARGE_BASIC_URL", "CHARGE_BASIC_URL", "SYSTEM").values;

                // The operation input is a single '|'-separated string: the local number, the
                // short code, a fixed operation name, a quantity of 1, the amount, and finally a
                // fixed prefix joined directly to the request id. For example, request "R1" ends
                // the string with that prefix followed by "R1".
                var _inputStr = _msisdnTemp + "|" + _shortCode + "|CHARGE_NORBEBEX_LOTTO|1|" + money + "|NATCOMLOTTO" + reqeust;
                string _requestXml = _request.Replace("#username#", _userName);
                _requestXml = _requestXml.Replace("#password#", _pass);
                _requestXml = _requestXml.Replace("#wscode#", _wscode);
                _requestXml = _requestXml.Replace("#input#", _inputStr);
                _log.Info("Request :" + reqeust + ", input: " + _inputStr);
                var _response = sendPostXML(_urlPost, "300000", _requestXml);
                _log.Info("Response :" + reqeust + ": " + _response);
                string _error = "-2000";
                if (!string.IsNullOrEmpty(_response))
                {
                    System.Xml.XmlDocument _xmlDocumentResp = new XmlDocument();
                    _xmlDocumentResp.LoadXml(_response);
                    _error = _xmlDocumentResp.GetElementsByTagName("error").Item(0).InnerText;
                    var _description = _xmlDocumentResp.GetElementsByTagName("description").Item(0).InnerText;
                    if (_error == "0")
                    {
                        var _returnValue = _xmlDocumentResp.GetElementsByTagName("return").Item(0).InnerText;
                        _log.Info("ressult :" + _returnValue);
                        // The first field of the gateway's return value is the outcome code. A
                        // return value without a '|' makes the next line throw, and the catch
                        // keeps "-2".
                        var _code = _returnValue.Split('|')[0];
                        var _desc = _returnValue.Split('|')[1];
                        // Maps the gateway codes to local ones: "0" becomes "0", "S-PRF-00025"
                        // becomes "21", and "55" becomes "1". Callers branch on these local
                        // values, not on the raw gateway codes.
                        if (_code == "0")
                        {
                            result = "0";
                        }
                        else if (_code == "S-PRF-00025")
                        {
                            result = "21";
                        }
                        else if (_code == "55")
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
            catch (Exception ex)
            {
            }
            return result;
        }

        /// <summary>
        /// Adds money to a subscriber's basic account through the SOAP gateway. The return value
        /// only says whether the call ran without an exception; the gateway's own outcome is
        /// reported through errCode and errMsg.
        /// </summary>
        public static string topupBasicAcount(redisConnection _redis, string reqeust,
            string msisdn, string money, out string transId, out string errCode, out string errMsg, ILog _log)
        {
            // transId always echoes the request id. errCode and errMsg keep these defaults unless
            // the gateway replies with error "0".
            transId = reqeust;
            errCode = "-1";
            errMsg = "Flase";
            var result = "-1";

            try
            {
                string _request = "<soapenv:Envelope xmlns:soapenv=\"http://schemas.xmlsoap.org/soap/envelope/\" xmlns:web=\"http://webservice.bccsgw.norrodor.com/\">\n" +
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
                        _msisdnTemp = msisdn.Substring(3, (msisdn.Length - 3));
                    }
                }

                string _wscode = CommonFunction.getParamObjFromRedis(_redis, "TOPUP_BASIC_WSCODE", "TOPUP_BASIC_WSCODE", "SYSTEM").values;
                string _shortCode = CommonFunction.getParamObjFromRedis(_redis, "MT_SHORT_CODE", "MT_SHORT_CODE", "SYSTEM").values;
                string _userName = CommonFunction.getParamObjFromRedis(_redis, "TOPUP_BASIC_USER", "TOPUP_BASIC_USER", "SYSTEM").values;
                string _pass = CommonFunction.getParamObjFromRedis(_redis, "TOPUP_BASIC_PASS", "TOPUP_BASIC_PASS", "SYSTEM").values;
                string _urlPost = CommonFunction.getParamObjFromRedis(_redis, "TOPUP_BASIC_URL", "TOPUP_BASIC_URL", "SYSTEM").values;

                // Same input layout as chargeGW, but with a different fixed operation name, ".0"
                // appended to the amount ("100" becomes "100.0"), and an extra "0" field before
                // the trailing prefix and request id.
                var _inputStr = _msisdnTemp + "|" + _shortCode + "|ADD_NORBEBEX_LOTTO|1|" + money + ".0|0|NATCOMLOTTO" + reqeust;
                string _requestXml = _request.Replace("#username#", _userName);
                _requestXml = _requestXml.Replace("#password#", _pass);
                _requestXml = _requestXml.Replace("#wscode#", _wscode);
                _requestXml = _requestXml.Replace("#input#", _inputStr);
                _log.Info("Request :" + reqeust + ", input: " + _inputStr);
                var _response = sendPostXML(_urlPost, "300000", _requestXml);
                _log.Info("Response :" + reqeust + ": " + _response);
                string _error = "-2000";
                if (!string.IsNullOrEmpty(_response))
                {
                    System.Xml.XmlDocument _xmlDocumentResp = new XmlDocument();
                    _xmlDocumentResp.LoadXml(_response);
                    _error = _xmlDocumentResp.GetElementsByTagName("error").Item(0).InnerText;
                    var _description = _xmlDocumentResp.GetElementsByTagName("description").Item(0).InnerText;
                    // errCode and errMsg are the first two '|' fields of the return value. They
                    // are filled only when the envelope-level error is "0".
                    if (_error == "0")
                    {
                        var _returnValue = _xmlDocumentResp.GetElementsByTagName("return").Item(0).InnerText;
                        _log.Info("ressult :" + _returnValue);
                        errCode = _returnValue.Split('|')[0];
                        errMsg = _returnValue.Split('|')[1];
                    }
                }
                // Set to "0" once the steps above finish without throwing, even when the response
                // was empty or the gateway reported an error. Callers must read errCode to learn
                // the real outcome.
                result = "0";
            }
            catch (Exception ex)
            {
            }

            return result;
        }

        /// <summary>
        /// Credits a mobile wallet through a signed JSON API. Like topupBasicAcount, it returns "0"
        /// whenever a response was received and parsed; the service's response code and description
        /// come back through errCode and errMsg.
        /// </summary>
        public static string topupToWallet(redisConnection _redis, string reqeust, string msisdn, string money,
            out string transId, out string errCode, out string errMsg, ILog _log)
        {
            transId = reqeust;
            errCode = "-1";
            errMsg = "false";
            var result = "-1";
            try
            {
                string _request = "{\n" +
            "    \"partnerCode\": \"#partnerCode#\",\n" +
            "    \"accessKey\": \"#accessKey#\",\n" +
            "    \"requestId\": \"#requestId#\",\n" +
            "    \"requestTime\": \"#requestTime#\",\n" +
            "    \"requestInfo\": \"#requestInfo#\",\n" +
            "    \"functionName\": \"#functionName#\",\n" +
            "    \"functionParams\": \"#functionParams#\",\n" +
            "    \"signature\": \"#signature#\"\n" +
            "}";

                string _privateKey = CommonFunction.getParamObjFromRedis(_redis, "TOPUP_WALLET_KEY_PRIVATE",
                    "TOPUP_WALLET_KEY_PRIVATE", "SYSTEM").values;
                string _partnerCode = CommonFunction.getParamObjFromRedis(_redis, "TOPUP_WALLET_PARTNER_CODE",
                    "TOPUP_WALLET_PARTNER_CODE", "SYSTEM").values;
                string _urlPost = CommonFunction.getParamObjFromRedis(_redis, "TOPUP_WALLET_URL",
                    "TOPUP_WALLET_URL", "SYSTEM").values;

                string _contenPay = CommonFunction.getParamObjFromRedis(_redis, "TOPUP_WALLET_CONTEN_PAY",
                    "TOPUP_WALLET_CONTEN_PAY", "SYSTEM").values;


                // The accessKey is the lowercase hex SHA-256 of the private key followed by the
                // request id, so it changes with every request.
                var _accessKey = Sha256Hash(_privateKey + reqeust);
                // Local time with milliseconds. The same string goes into both the signed text and
                // the body, so the two must stay identical.
                string _requestTime = DateTime.Now.ToString("yyyy-MM-ddTHH:mm:ss.fff");
                // A fixed function identifier, sent both in the body and inside the signed text.
                string _functionName = "dc92836b9910aecce8f4b216eeeb5506fd8de7a12f224a8938ddd3b79c500a1e";

                // Unlike the SOAP calls, this API needs the "509" prefix. For example, "12345678"
                // becomes "50912345678". Numbers of three characters or fewer are left as they
                // are.
                var _msisdnTemp = msisdn;
                if (msisdn.Length > 3)
                {
                    if (msisdn.Substring(0, 3) != "509")
                    {
                        _msisdnTemp = "509" + msisdn;
                    }
                }

                _log.Info("topup for msisdn: " + _msisdnTemp);

                _log.Info("topupToWallet :" + reqeust + ", _msisdnTemp: " + _msisdnTemp);
                // The parameters are a small JSON object, with the number and amount written as
                // unquoted literals, encoded to Base64. The same Base64 text is signed and sent.
                var _functionParams = Base64Encode("{\"msisdn\":" + _msisdnTemp + ",\"amount\":" + money + "}");
                // The signed text lists the fields in alphabetical order inside braces. It is
                // filled in by placeholder replacement and then HMAC-SHA256'd with the private key
                // into lowercase hex. Changing the order or the wording changes the signature.
                string _signature = "{accessKey=$accessKey&functionName=$functionName&functionParams=$functionParams&" +
                            "partnerCode=$partnerCode&requestId=$requestId&requestInfo=$requestInfo&requestTime=$requestTime}";

                _signature = _signature.Replace("$accessKey", _accessKey);
                _signature = _signature.Replace("$functionName", _functionName);
                _signature = _signature.Replace("$functionParams", _functionParams);
                _signature = _signature.Replace("$partnerCode", _partnerCode);
                _signature = _signature.Replace("$requestId", reqeust);
                _signature = _signature.Replace("$requestInfo", _contenPay);
                _signature = _signature.Replace("$requestTime", _requestTime);
                // The signature is computed over the already filled-in text, so every value placed
                // in the body below must match what was signed.
                _signature = HMACSHA256Encode(_signature, _privateKey);

                _request = _request.Replace("#partnerCode#", _partnerCode);
                _request = _request.Replace("#accessKey#", _accessKey);
                _request = _request.Replace("#requestId#", reqeust);
                _request = _request.Replace("#requestTime#", _requestTime);
                _request = _request.Replace("#requestInfo#", _contenPay);
                _request = _request.Replace("#functionName#", _functionName);
                _request = _request.Replace("#functionParams#", _functionParams);
                _request = _request.Replace("#signature#", _signature);

                // On a non-success HTTP status, SendPost returns the status name, such as
                // "BadRequest". That text does not parse as the response object, so the catch logs
                // it and the result stays "-1".
                var _response = SendPost(_urlPost, _request, _log);
                _log.Info("Response :" + reqeust + ": " + _response);

                // errCode and errMsg are read only when the JSON Status is "200". Any other status
                // still leads to result "0" with the default error values.
                topupWalletResponseObj _responseObj = JsonConvert.DeserializeObject<topupWalletResponseObj>(_response);
                if (_responseObj.Status == "200")
                {
                    errCode = _responseObj.Result.ResponseCode;
                    errMsg = _responseObj.Result.ResponseDescription;
                }
                // Reaching this line means a response was parsed; it does not mean the credit
                // succeeded.
                result = "0";
            }
            catch (Exception ex)
            {
                _log.Info("topup exeption: " + ex.ToString(), ex);
            }

            return result;
        }

        /// <summary>
        /// Checks whether a wallet account exists and is usable. It returns "1" for an active
        /// end-user account, "2" for an account state of "-1", "3" for any other account, and "-1"
        /// when the call fails or the status is not "200".
        /// </summary>
        public static string checkExistsWallet(redisConnection _redis, string reqeust, string msisdn, ILog _log)
        {
            var result = "-1";
            try
            {
                string _request = "{\n" +
            "    \"username\": \"$user\",\n" +
            "    \"password\": \"$pass\",\n" +
            "    \"msisdn\": \"$msisdn\",\n" +
            "    \"requestId\": \"$reqeust\"\n" +
            "}";

                string _user = CommonFunction.getParamObjFromRedis(_redis, "TOPUP_WALLET_CHECK_USER",
                 "TOPUP_WALLET_CHECK_USER", "SYSTEM").values;

                string _password = CommonFunction.getParamObjFromRedis(_redis, "TOPUP_WALLET_CHECK_PASS",
                    "TOPUP_WALLET_CHECK_PASS", "SYSTEM").values;

                string _urlPost = CommonFunction.getParamObjFromRedis(_redis, "TOPUP_WALLET_CHECK_URL",
                    "TOPUP_WALLET_CHECK_URL", "SYSTEM").values;

                // The password is sent as the lowercase hex SHA-256 of the configured password
                // followed by the request id, so it differs for each request.
                var _pass = Sha256Hash(_password + reqeust);

                _request = _request.Replace("$user", _user);
                _request = _request.Replace("$pass", _pass);
                _request = _request.Replace("$msisdn", msisdn);
                _request = _request.Replace("$reqeust", reqeust);

                _log.Info("Request :" + reqeust + ", msisdn: " + msisdn);
                var _response = SendPost(_urlPost, _request, _log);
                _log.Info("Response :" + reqeust + ": " + _response);
                walletCheckExists _responseObj = JsonConvert.DeserializeObject<walletCheckExists>(_response);
                // Any status other than "200" leaves the result at "-1".
                if (_responseObj.Status == "200")
                {
                    // An active account only counts when its role is also "EU". An active account
                    // with another role falls through to "3".
                    if (_responseObj.Result.AccountState == "1" && _responseObj.Result.Role == "EU")
                    {
                        result = "1";
                    }
                    else if (_responseObj.Result.AccountState == "-1")
                    {
                        result = "2";
                    }
                    else {
                        result = "3";
                    }
                }
            }
            catch (Exception ex)
            {
            }

            return result;
        }

        /// <summary>
        /// Posts a JSON string and returns the response body on a 2xx status. On any other status
        /// it returns the status code's enum name, such as "NotFound", so callers cannot tell a
        /// body from an error except by trying to parse it.
        /// </summary>
        public static string SendPost(string url, string str, ILog _log)
        {
            _log.Info("start port URL: " + url);
            _log.Info("Reqeust length: " + str.Length);
            var _content = new StringContent(str, Encoding.UTF8, "application/json");
            using (var httpClient = new HttpClient())
            {
                // Five-minute timeout. A timeout or connection error is not caught here; it
                // surfaces as an exception from .Result and is handled by the callers' catch
                // blocks.
                httpClient.Timeout = new TimeSpan(0, 5, 0);

                // The call blocks on .Result instead of awaiting, so the calling thread waits for
                // the full round trip.
                var _response = httpClient.PostAsync(url, _content).Result;
                if (_response.IsSuccessStatusCode)
                {
                    var _res = _response.Content.ReadAsStringAsync().Result;
                    _log.Info("Response: " + _res);
                    return _res;
                }
                _log.Info("Post not succssss: " + _response.IsSuccessStatusCode.ToString());
                // For example, a 500 reply returns the text "InternalServerError".
                return _response.StatusCode.ToString();
            }

        }

        /// <summary>
        /// Writes the text plus a newline to the file, creating it or replacing its contents. It
        /// returns false if the file cannot be opened or the write fails, and true otherwise.
        /// </summary>
        public static bool WriteTextFile(string fileName, string t)
        {
            TextWriter _newFile;
            try
            {
                // Opening is in its own try block so that a bad path returns false before any
                // writing starts.
                _newFile = new StreamWriter(fileName);
            }
            catch (Exception e)
            {
                return false;
            }

            try
            {
                // The using block disposes of the writer, which flushes and closes the file even
                // when the write throws.
                using (_newFile)
                {
                    _newFile.WriteLine(t);
                }
            }
            catch (Exception e)
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Returns the text between the first occurrence of FirstString and the first occurrence of
        /// LastString. For example, ("a[bc]d", "[", "]") gives Pos1 2 and Pos2 4, and the result is
        /// "bc".
        /// </summary>
        public static string subStrBetween(string STR, string FirstString, string LastString)
        {
            // If FirstString is absent, IndexOf returns -1, so Pos1 becomes FirstString.Length - 1
            // instead of signalling a missing delimiter.
            int Pos1 = STR.IndexOf(FirstString) + FirstString.Length;
            int Pos2 = STR.IndexOf(LastString);
            // LastString is searched from the start of the string, not after FirstString. If it
            // appears before FirstString, the negative length makes Substring throw.
            return STR.Substring(Pos1, Pos2 - Pos1);
        }
        /// <summary>
        /// Drops everything up to and including the first occurrence of Stringkey. For example,
        /// ("abc=def", "=") gives Pos1 4, and the result is "def".
        /// </summary>
        public static string stringRemoveFrom0ToString(string STR, string Stringkey)
        {
            int Pos1 = STR.IndexOf(Stringkey) + Stringkey.Length;
            // If Stringkey is absent, Pos1 is Stringkey.Length - 1, so that many leading
            // characters are removed anyway.
            return STR.Remove(0, Pos1);
        }
        /// <summary>
        /// Returns the single character just before the first occurrence of Stringkey. For example,
        /// ("x=1", "=") gives Pos1 1, and the result is "x".
        /// </summary>
        public static string stringGet1CharFirstString(string STR, string Stringkey)
        {
            int Pos1 = STR.IndexOf(Stringkey);
            // When Stringkey is at index 0 or missing, the start index is negative and Substring
            // throws.
            return STR.Substring(Pos1 - 1, 1);
        }

        /// <summary>
        /// Posts an XML body and returns the response text. It returns "" on any failure, including
        /// error HTTP statuses, because GetResponse throws a WebException for those and the empty
        /// catch swallows it.
        /// </summary>
        public static string sendPostXML(string api_path, string timeout, string xml)
        {
            string results = "";
            try
            {
                HttpWebRequest req = (HttpWebRequest)WebRequest.Create(api_path);
                byte[] bytes = System.Text.Encoding.UTF8.GetBytes(xml);
                req.ContentType = "text/xml; encoding='utf-8'";
                req.ContentLength = bytes.Length;
                req.Method = "POST";
                // The timeout string is read as milliseconds; a non-numeric value throws and the
                // method returns "".
                req.Timeout = Convert.ToInt32(timeout);
                Stream requestStream = req.GetRequestStream();
                requestStream.Write(bytes, 0, bytes.Length);
                requestStream.Close();
                using HttpWebResponse res = (HttpWebResponse)req.GetResponse();
                using Stream ResStream = res.GetResponseStream();
                // The using declarations above dispose of the response and its stream when the
                // method returns.
                results = new StreamReader(ResStream).ReadToEnd();
            }
            catch (Exception ex)
            {
            }
            return results;
        }

        /// <summary>
        /// Returns the SHA-256 of the UTF-8 bytes of the input as 64 lowercase hex characters. The
        /// wallet calls use it for their per-request access key and password.
        /// </summary>
        public static string Sha256Hash(string rawData)
        {
            using (SHA256 sha256Hash = SHA256.Create())
            {
                // ComputeHash - returns byte array  
                byte[] bytes = sha256Hash.ComputeHash(Encoding.UTF8.GetBytes(rawData));

                // Convert byte array to a string   
                StringBuilder builder = new StringBuilder();
                // Each byte becomes two lowercase hex digits, so the output is always 64
                // characters for the 32-byte hash.
                for (int i = 0; i < bytes.Length; i++)
                {
                    builder.Append(bytes[i].ToString("x2"));
                }
                return builder.ToString();
            }
        }

        /// <summary>
        /// Encodes the text as UTF-8 and then as Base64. For example, "ab" becomes "YWI=".
        /// </summary>
        public static string Base64Encode(string plainText)
        {
            var plainTextBytes = System.Text.Encoding.UTF8.GetBytes(plainText);
            return System.Convert.ToBase64String(plainTextBytes);
        }

        /// <summary>
        /// Returns the HMAC-SHA256 of the input as lowercase hex. Both key and input are encoded as
        /// ASCII, so any non-ASCII character becomes '?' before hashing. Sha256Hash, by contrast,
        /// uses UTF-8.
        /// </summary>
        public static string HMACSHA256Encode(string input, string key)
        {
            using HMACSHA256 myhmacsha256 = new HMACSHA256(ASCIIEncoding.ASCII.GetBytes(key));
            // The MemoryStream only feeds the bytes to ComputeHash; hashing the byte array
            // directly would give the same result.
            using (var stream = new MemoryStream(ASCIIEncoding.ASCII.GetBytes(input)))
            {
                return byteToHex(myhmacsha256.ComputeHash(stream));
            }
        }

        /// <summary>
        /// BitConverter gives "AB-CD" style text; removing the dashes and lower-casing it gives
        /// "abcd".
        /// </summary>
        private static string byteToHex(byte[] hash)
        {
            return BitConverter.ToString(hash).Replace("-", "").ToLower();
        }

        /// <summary>
        /// Upper-case hex with no separators, two digits per byte. For example, {0xAB, 0x01}
        /// becomes "AB01". byteToHex produces lowercase instead.
        /// </summary>
        public static string ByteArrayToHexString(byte[] ba)
        {
            var hex = new StringBuilder(ba.Length * 2);
            foreach (var b in ba)
                hex.AppendFormat("{0:X2}", b);
            return hex.ToString();
        }
    }
}
