/*
 * Issues, validates and refreshes session tokens kept in Redis, reads JSON configuration records
 * (parameters, channels, terms, error messages, blacklist entries) from Redis by composed keys,
 * validates lottery ticket purchases, and calls external charging, top-up and wallet endpoints
 * over HTTP, SOAP-style XML and raw TCP. Token lifetime comes from the TOKEN_TIME_OUT parameter
 * read through getParamObjFromRedis, falling back to the connection's TOKEN_TIMEOUT_DEFAULT.
 * checkToken tries a partner token first and only then looks up a session token created by
 * createToken, resetting its expiry on each success. Outbound calls read credentials and URLs from
 * parameter records at call time. Many methods catch every exception and return a sentinel such as
 * "-2", "-1", false or a default object instead of throwing.
 */
using CommonObj.lotoModel;
using CommonObj.model;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Text;
using System.Xml;
using StackExchange.Redis;
using log4net;
using System.Numerics;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;

namespace CommonObj.common
{
    /// <summary>
    /// Every member is static and no state is held between calls; each Redis-backed method receives
    /// the redisConnection explicitly and picks its database through the connection's DB_INDEX_*
    /// values.
    /// </summary>
    public class CommonFunction
    {
        /// <summary>
        /// Returns a new random GUID in its default 36-character hyphenated form.
        /// </summary>
        public static string getGuiId()
        {
            return Guid.NewGuid().ToString();
        }

        /// <summary>
        /// The token string is the new GUID encrypted with that same GUID as key, and the GUID is
        /// stored as key inside the record, so a later check can decrypt the token with the stored
        /// key and expect the GUID back. The whole tokenObj is written under the token string in
        /// DB_INDEX_TOKEN with an expiry; checkToken reads it back with
        /// JsonConvert.DeserializeObject&lt;tokenObj&gt;, so tokenObj.ToString() has to produce
        /// JSON of that shape.
        /// </summary>
        public static tokenObj createToken(redisConnection _redis, string user,string pass,string channel,string type,string msisdn,string role)
        { 
            tokenObj retTokenObj = new tokenObj();
           
            string primaryKey = Guid.NewGuid().ToString();
            // Encrypting the key with itself gives a round-trip check: only Decrypt(token, key) ==
            // key proves the token matches the stored record.
            string tokenKey =CustomEncryption.Encrypt(primaryKey, primaryKey);
            retTokenObj.key = primaryKey;
            retTokenObj.token = tokenKey;
            retTokenObj.users = user;
            retTokenObj.password = pass;
            retTokenObj.channel = channel;
            retTokenObj.type = type;
            retTokenObj.msisdn = msisdn;
            retTokenObj.role = role;
            // The default is kept unless the parameter converts to a positive integer; for example
            // a values of "1800" gives 1800 seconds, while "0", a negative number, or a missing or
            // non-numeric value (the exception is swallowed) leaves the default.
            int tokenTimeout = _redis.TOKEN_TIMEOUT_DEFAULT;
            try
            {
                int tmpTokenTimeout = Convert.ToInt32(getParamObjFromRedis(_redis,"TOKEN_TIME_OUT", "TOKEN_TIME_OUT","SYSTEM").values);
                if (tmpTokenTimeout > 0)
                {
                    tokenTimeout = tmpTokenTimeout;
                }
            }
            catch (Exception ex)
            {

            }
            // The count is taken as seconds and TimeSpan normalises it, so 3600 becomes exactly
            // one hour.
            TimeSpan timeTokenout = new TimeSpan(0,0,tokenTimeout);
            //Set token
            _redis.setByKey(_redis.DB_INDEX_TOKEN, tokenKey, retTokenObj.ToString(), timeTokenout);
           
            return retTokenObj;
        }
        /// <summary>
        /// Removes the token record so the next checkToken fails at the existence test; the result
        /// is true whatever the delete did.
        /// </summary>
        public static bool dellToken(redisConnection _redis, string _token)
        {
          
            _redis.delByKey(_redis.DB_INDEX_TOKEN, _token);
            return true;
        }
        /// <summary>
        /// Rewrites the stored token record and restarts its expiry. Unlike createToken there is no
        /// try around the parameter read, so a non-numeric TOKEN_TIME_OUT value makes
        /// Convert.ToInt32 throw to the caller.
        /// </summary>
        public static bool setToken(redisConnection _redis, tokenObj _tokenObj)
        {
            int tokenTimeout = Convert.ToInt32(getParamObjFromRedis(_redis,"TOKEN_TIME_OUT", "TOKEN_TIME_OUT","SYSTEM").values);
            // Zero or a negative configured value falls back to the connection default.
            TimeSpan timeTokenout = new TimeSpan(0, 0, tokenTimeout > 0 ? tokenTimeout : _redis.TOKEN_TIMEOUT_DEFAULT);
            _redis.setByKey(_redis.DB_INDEX_TOKEN, _tokenObj.token, _tokenObj.ToString(), timeTokenout);
            return true;
        }

        /// <summary>
        /// Same flow as the other createToken overload, with an extra payload carried inside the
        /// stored record.
        /// </summary>
        public static tokenObj createToken(redisConnection _redis, string user, string pass, string channel, string type, string msisdn, string role , object _obj)
        {
            tokenObj retTokenObj = new tokenObj();

            string primaryKey = Guid.NewGuid().ToString();
            string tokenKey = CustomEncryption.Encrypt(primaryKey, primaryKey);
            retTokenObj.key = primaryKey;
            retTokenObj.token = tokenKey;
            retTokenObj.users = user;
            retTokenObj.password = pass;
            retTokenObj.channel = channel;
            retTokenObj.type = type;
            retTokenObj.msisdn = msisdn;
            retTokenObj.role = role;
            // The payload is serialised with the record and comes back to callers through the out
            // parameter of checkToken.
            retTokenObj.obj = _obj;
            int tokenTimeout = _redis.TOKEN_TIMEOUT_DEFAULT;
            try
            {

                int tmpTokenTimeout = Convert.ToInt32(getParamObjFromRedis(_redis, "TOKEN_TIME_OUT", "TOKEN_TIME_OUT", "SYSTEM").values);
                if (tmpTokenTimeout > 0)
                {
                    tokenTimeout = tmpTokenTimeout;
                }
                
            }
            catch (Exception ex)
            {

            }
            TimeSpan timeTokenout = new TimeSpan(0, 0, tokenTimeout);
            //Set token
            _redis.setByKey(_redis.DB_INDEX_TOKEN, tokenKey, retTokenObj.ToString(), timeTokenout);

            return retTokenObj;
        }
        /// <summary>
        /// Returns "" when the token is null or empty, or when Decrypt throws (the exception is
        /// logged); otherwise returns whatever Decrypt produced. The token itself is logged on
        /// every call that gets past the empty check.
        /// </summary>
        public static string decryptToken(string token,string key, ILog _log)
        {
            string plaintext = "";
            
            try
            {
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
            _log.Info("Decrypt toke:  " + token);
            return plaintext;
        }

        /// <summary>
        /// A partner token decrypts, with the KEY_ENCRYPT parameter as key, to underscore-separated
        /// fields partnerCode_code_user_pass; for example "P1_WEB_u1_pw" gives partnerCode P1, code
        /// WEB, user u1 and pass pw. The code must equal the requested channel and the
        /// CHANNEL_&lt;code&gt; record must hold the same partnerCode, usersName and password.
        /// Fewer than four fields throw IndexOutOfRangeException, which the catch turns into false.
        /// </summary>
        public static bool checkPartnerToken(string token,string channel,string clientIp, redisConnection _redis, ILog _log)
        {
            bool tokenResult = false;
           
            try
            {
                // The same key decrypts every partner's token; it is read from Redis on each call.
                string _keyEncryptPartner = getParamObjFromRedis(_redis, "KEY_ENCRYPT", "KEY_ENCRYPT", "SYSTEM").values;
                string _plaintext = decryptToken(token, _keyEncryptPartner, _log);
                _log.Info("checkPartnerToken: decrypted: " + (!string.IsNullOrEmpty(_plaintext)).ToString());
                if (string.IsNullOrEmpty(_plaintext))
                {
                    tokenResult = false;
                }
                else
                {
                    // Split cuts at every '_', so a password containing an underscore only has its
                    // part before the first underscore compared and cannot match.
                    string partnerCode = _plaintext.Split('_')[0];
                    string code = _plaintext.Split('_')[1];
                    string user = _plaintext.Split('_')[2];
                    string pass = _plaintext.Split('_')[3];
                    _log.Info("checkPartnerToken: partnerCode: " + partnerCode + " code:" + code + " user:" + user);
                    
                    // If the channel record cannot be read, the default channelObj comes back and
                    // its fields must still match for the check to pass.
                    channelObj _channelObj = CommonFunction.getChannelObjFromRedis(_redis, code);
                    if (_channelObj.partnerCode == partnerCode && _channelObj.usersName == user && _channelObj.password == pass && code== channel)
                    {
                        //xem thu co check IP

                        if (_channelObj.listIp == "*")
                        {
                            // A listIp of exactly "*" accepts any client address.
                            tokenResult = true;
                        }
                        else
                        {
                            if (_channelObj.listIp.IndexOf("," + clientIp + ",") >= 0)
                            {
                                tokenResult = true;
                            }
                            else
                            {
                                tokenResult = false;
                            }

                        }
                    }
                    else
                    {
                        _log.Info("_channelObj.partnerCode== partnerCode && _channelObj.usersName==user && _channelObj.password==pass && code== channel bi sau. Hay kiem tra lai ");
                        tokenResult = false;
                    }
                }
            }
            catch (Exception ex)
            {
                _log.Info("Loi khi check token partner: " + ex.Message, ex);
                tokenResult = false;

            }
            _log.Info("Ket qua check checkPartnerToken : " + tokenResult.ToString());

            return tokenResult;
        }
        /// <summary>
        /// Checks only the cryptographic round trip against an already loaded record: true when the
        /// token decrypts with the record's key back to that key. It neither reads Redis nor
        /// touches the expiry; an empty decryption result is logged as tampering.
        /// </summary>
        public static bool firstCheckToken(tokenObj _tokenObj, string token, ILog _log)
        {

            bool tokenResult = false;

            try
            {
                
                var plaintext = CustomEncryption.Decrypt(token, _tokenObj.key);
                if (string.IsNullOrEmpty(plaintext))
                {

                    _log.Info("Token :" + token + "da bi sua doi roi nhe. Co hacker");
                    tokenResult = false;
                }
                else if (plaintext == _tokenObj.key)
                {
                    tokenResult = true;
                }
                else
                {
                    tokenResult = false;
                }
            }
            catch (Exception ex)
            {
                _log.Info("Loi khi check token: " + ex.Message, ex);
                tokenResult = false;
              
            }

            return tokenResult;
        }

        /// <summary>
        /// Same check as the logging overload, without writing anything to the log.
        /// </summary>
        public static bool firstCheckToken(tokenObj _tokenObj, string token)
        {

            bool tokenResult = false;

            try
            {

                var plaintext = CustomEncryption.Decrypt(token, _tokenObj.key);
                if (string.IsNullOrEmpty(plaintext))
                {
                    tokenResult = false;
                }
                else if (plaintext == _tokenObj.key)
                {
                    tokenResult = true;
                }
                else
                {
                    tokenResult = false;
                }
            }
            catch (Exception ex)
            {
                
                tokenResult = false;

            }

            return tokenResult;
        }
        /// <summary>
        /// Order of checks: partner token, existence of the session record in DB_INDEX_TOKEN,
        /// decryption with the stored key, then key and channel equality. A session token that
        /// passes has its expiry reset to the full timeout, so tokens in use stay alive. A record
        /// that does not deserialise, or any other exception, ends in the catch and gives false.
        /// </summary>
        public static bool checkToken(string clientIp, string token, string channel, redisConnection _redis, ILog _log)
        {

            bool tokenResult = false;

            try
            {
                // A valid partner token returns at once, with no session lookup and no expiry
                // refresh.
                if (checkPartnerToken(token, channel, clientIp, _redis, _log))
                {
                    _log.Info("the token: " + token + "la mot partner va da xac thuc thong tin dung");
                    tokenResult = true;
                    return tokenResult;
                }
                if (!_redis.existsByKey(_redis.DB_INDEX_TOKEN, token))
                {
                    tokenResult = false;
                    _log.Info("The token: " + token + " is not exits in redis select 1");
                    return tokenResult;
                }
                tokenObj _tokenObj = JsonConvert.DeserializeObject<tokenObj>(_redis.getByKey(_redis.DB_INDEX_TOKEN, token));
                var plaintext = decryptToken(token, _tokenObj.key, _log);
                if (string.IsNullOrEmpty(plaintext))
                {
                    tokenResult = false;
                    _log.Info("The token: " + token + " have change");
                    // Deleting the record makes every later call with this token fail at the
                    // existence check.
                    _redis.delByKey(_redis.DB_INDEX_TOKEN, token);
                    return tokenResult;
                  
                }

                // The token must also be used on the channel it was issued for; a channel mismatch
                // returns false but leaves the record and its expiry untouched.
                if (plaintext == _tokenObj.key && channel == _tokenObj.channel)
                {
                    tokenResult = true;
                    int tokenTimeout = _redis.TOKEN_TIMEOUT_DEFAULT;
                    try
                    {
                        int tmpTokenTimeout = Convert.ToInt32(getParamObjFromRedis(_redis, "TOKEN_TIME_OUT", "TOKEN_TIME_OUT", "SYSTEM").values);
                        if (tmpTokenTimeout > 0)
                        {
                            tokenTimeout = tmpTokenTimeout;
                        }
                    }
                    catch (Exception ex)
                    {

                    }
                    TimeSpan timeTokenout = new TimeSpan(0, 0, tokenTimeout);

                    // Sliding expiry: each successful check restarts the TTL with the current
                    // TOKEN_TIME_OUT value or the default.
                    _redis.setKeyTimeOut(_redis.DB_INDEX_TOKEN, token, timeTokenout);
                    return tokenResult;
                }
                else
                {
                    tokenResult = false;
                    _log.Info("Decode token success but content invalid");
                    return tokenResult;
                }
            }
            catch (Exception ex)
            {
                _log.Info("Lôi khi checkToken " + ex.Message, ex);
                
            }
            // Only reached after an exception, because every path inside the try returns on its
            // own.
            _log.Info("Ket qua Authen " + tokenResult.ToString());
            return tokenResult;
        }
        /// <summary>
        /// Same checks as the other checkToken overload; the stored record is handed out only for a
        /// valid session token. A valid partner token returns true with _outTokenObj still null, so
        /// callers must allow for that.
        /// </summary>
        public static bool checkToken(string clientIp, string token, string channel, redisConnection _redis, ILog _log,out tokenObj _outTokenObj)
        {
            _outTokenObj = null;
            bool tokenResult = false;
            
            try
            {
                if (checkPartnerToken(token, channel, clientIp, _redis, _log))
                {
                    _log.Info("the token: " + token + "la mot partner va da xac thuc thong tin dung");
                    tokenResult = true;
                    return tokenResult;
                }
                if (!_redis.existsByKey(_redis.DB_INDEX_TOKEN, token))
                {
                    tokenResult = false;
                    _log.Info("The token: " + token + " is not exits in redis select 1");
                    return tokenResult;
                }
                tokenObj _tokenObj = JsonConvert.DeserializeObject<tokenObj>(_redis.getByKey(_redis.DB_INDEX_TOKEN, token));
                var plaintext = decryptToken(token, _tokenObj.key, _log);
                if (string.IsNullOrEmpty(plaintext))
                {
                    tokenResult = false;
                    _log.Info("The token: " + token + " have change");
                    _redis.delByKey(_redis.DB_INDEX_TOKEN, token);
                    return tokenResult;
                    
                }

                if (plaintext == _tokenObj.key && channel == _tokenObj.channel)
                {
                    tokenResult = true;
                    int tokenTimeout = _redis.TOKEN_TIMEOUT_DEFAULT;
                    try
                    {
                        int tmpTokenTimeout = Convert.ToInt32(getParamObjFromRedis(_redis, "TOKEN_TIME_OUT", "TOKEN_TIME_OUT", "SYSTEM").values);
                        if (tmpTokenTimeout > 0)
                        {
                            tokenTimeout = tmpTokenTimeout;
                        }
                    }
                    catch (Exception ex)
                    {

                    }
                    TimeSpan timeTokenout = new TimeSpan(0, 0, tokenTimeout);

                    _redis.setKeyTimeOut(_redis.DB_INDEX_TOKEN, token, timeTokenout);
                    _outTokenObj = _tokenObj;
                    return tokenResult;
                }
                else
                {
                    tokenResult = false;
                    _log.Info("Decode token success but content invalid");
                    return tokenResult;
                }
            }
            catch (Exception ex)
            {
                _log.Info("Lôi khi checkToken " + ex.Message, ex);
                
            }
            _log.Info("Ket qua Authen " + tokenResult.ToString());
            return tokenResult;
        }
        /// <summary>
        /// Reads the record under "PARAM_" + code + "_" + codeGroup + "_" + channel in
        /// DB_INDEX_PARAM_CAMPAIGN; for the timeout lookup that is
        /// "PARAM_TOKEN_TIME_OUT_TOKEN_TIME_OUT_SYSTEM". If the read or deserialisation throws, the
        /// freshly constructed paramObj is returned.
        /// </summary>
        public static paramObj getParamObjFromRedis(redisConnection _redis, string code,string codeGroup,string channel)
        {
            paramObj retObj = new paramObj();
            try
            {
                retObj = JsonConvert.DeserializeObject<paramObj>(_redis.getByKey(_redis.DB_INDEX_PARAM_CAMPAIGN, "PARAM_"+code+"_"+ codeGroup + "_"+ channel));
            }
            catch (Exception ex)
            {
               
            }
            return retObj;
        }
        /// <summary>
        /// Looks up "BLACK_" + type + "_" + serviceId + "_" + msisdn in DB_INDEX_BLACKLIST. It
        /// returns null when no value is stored, but a non-null default blacklistObj when the read
        /// or JSON parse throws.
        /// </summary>
        public static blacklistObj getBlackListFromRedis(redisConnection _redis,string type, string serviceId, string msisdn)
        {
            blacklistObj retObj = new blacklistObj();
            try
            {
                var tmp = _redis.getByKey(_redis.DB_INDEX_BLACKLIST, "BLACK_" + type + "_" + serviceId + "_" + msisdn);
                if (string.IsNullOrEmpty(tmp))
                {
                    return null;
                }
                retObj = JsonConvert.DeserializeObject<blacklistObj>(tmp);
            }
            catch (Exception ex)
            {

            }
            return retObj;
        }
        /// <summary>
        /// Reads the channel record under "CHANNEL_" + channel in DB_INDEX_PARAM_CAMPAIGN; the
        /// default object comes back if anything throws.
        /// </summary>
        public static channelObj getChannelObjFromRedis(redisConnection _redis,  string channel)
        {
            channelObj retObj = new channelObj();
            try
            {
                retObj = JsonConvert.DeserializeObject<channelObj>(_redis.getByKey(_redis.DB_INDEX_PARAM_CAMPAIGN, "CHANNEL_"  +  channel));
            }
            catch (Exception ex)
            {

            }
            return retObj;
        }
        /// <summary>
        /// Reads the term record under "TERM_" + gameId in DB_INDEX_PARAM_CAMPAIGN; the default
        /// object comes back if anything throws.
        /// </summary>
        public static termObj getTermObjObjFromRedis(redisConnection _redis, string gameId)
        {
            termObj retObj = new termObj();
            try
            {
                retObj = JsonConvert.DeserializeObject<termObj>(_redis.getByKey(_redis.DB_INDEX_PARAM_CAMPAIGN, "TERM_" + gameId));
            }
            catch (Exception ex)
            {

            }
            return retObj;
        }
        
        /// <summary>
        /// The message record is always read under "ERRCODE_WEB_" + errCode. The language code "0"
        /// to "5" selects msg0 to msg5; a null or empty code becomes "0" and any other value also
        /// gets msg0. A failed read or parse returns "".
        /// </summary>
        public static string getErrCodeObjFromRedis(redisConnection _redis, string channel, string errCode,string langauge)
        {
            string _channel = "WEB";
            string _language = "0";
            if (!string.IsNullOrEmpty(langauge))
            {
                _language = langauge;
            }
            string msg = "";
            errCodeObj retObj = new errCodeObj();
            try
            {
                retObj = JsonConvert.DeserializeObject<errCodeObj>(_redis.getByKey(_redis.DB_INDEX_PARAM_CAMPAIGN, "ERRCODE_" + _channel + "_" + errCode));
                if (_language == "0")
                {
                    msg = retObj.msg0;
                }
                else if (_language == "1")
                {
                    msg = retObj.msg1;
                }
                else if (_language == "2")
                {
                    msg = retObj.msg2;
                }
                else if (_language == "3")
                {
                    msg = retObj.msg3;
                }
                else if (_language == "4")
                {
                    msg = retObj.msg4;
                }
                else if (_language == "5")
                {
                    msg = retObj.msg5;
                }
                else
                {
                    msg = retObj.msg0;
                }
            }
            catch (Exception ex)
            {

            }
            return msg;
        }
        /// <summary>
        /// Reads "ERRCODE_" + channel + "_" + errCode and returns msg0, or "" if anything throws.
        /// </summary>
        public static string getErrCodeObjFromRedis(redisConnection _redis, string channel, string errCode)
        {
            string msg = "";
            errCodeObj retObj = new errCodeObj();
            try
            {
                retObj = JsonConvert.DeserializeObject<errCodeObj>(_redis.getByKey(_redis.DB_INDEX_PARAM_CAMPAIGN, "ERRCODE_" + channel + "_" + errCode));
                msg = retObj.msg0;
            }
            catch (Exception ex)
            {

            }
            return msg;
        }
        /// <summary>
        /// Accepts a purchase only when gameId parses to an integer from 3 to 9 and every ticket
        /// passes: the code parses as an Int32 and has the length its game requires, and money
        /// parses to a positive long. On success totalMoney is the sum of all amounts; for game "5"
        /// with tickets ("1234", "100") and ("0042", "50") it is 150. An empty ticket array passes
        /// with 0; a null array throws inside the try and gives false.
        /// </summary>
        public static bool checkTicket(buyTicketObj _obj, out long totalMoney)
        {
            totalMoney = 0;
            try
            {
                string gameId = _obj.gameId;
                int gameNumber = 0;
                bool isNumber = Int32.TryParse(gameId, out gameNumber);
                if (isNumber == false)
                {
                    return false;
                }
                // Values outside 3 to 9, such as 1 or 10, reject the whole purchase before any
                // ticket is looked at.
                if (gameNumber < 3 || gameNumber >9)
                {
                    return false;
                }
                foreach (ticketObj _ticket in _obj.ticket)
                {
                    string code = _ticket.code;
                    int codeNumber = 0;
                    bool isCode = Int32.TryParse(code, out codeNumber);
                    if (isCode == false)
                    {
                        return false;
                    }
                    if (gameId == "3")
                    {
                        if (code.Length != 2 || IsNumber(code) == false)
                        {
                            return false;
                        }
                    }
                    //check game type
                    if (gameId == "3" 
                        || gameId == "4"
                        || gameId == "7")
                    {
                        if (code.Length!=2)
                        {
                            return false;
                        }
                    }
                    // Games 5 and 8 take four-character codes.
                    if (gameId == "5" ||
                        gameId == "8")
                    {
                        if (code.Length != 4)
                        {
                            return false;
                        }
                    }
                    // Games 6 and 9 take three-character codes.
                    if (gameId == "6" ||
                        gameId == "9")
                    {
                        if (code.Length != 3)
                        {
                            return false;
                        }
                    }
                    // A non-numeric, zero or negative amount rejects the whole purchase;
                    // totalMoney then holds only the sum of the tickets before the failing one.
                    long money = 0;
                    bool checkNumber = long.TryParse(_ticket.money, out money);
                    if (checkNumber)
                    {
                        if (money > 0)
                        {
                            totalMoney += money;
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
                return false;
            }
            return true;
        }

        /// <summary>
        /// Accepts only game "1", where every code must be six characters that parse as an Int32
        /// and no code may appear twice. No amounts are read, so totalMoney is always returned as
        /// 0.
        /// </summary>
        public static bool checkTicket_THAILAN(buyTicketObj _obj, out long totalMoney)
        {
            totalMoney = 0;
            try
            {
                string gameId = _obj.gameId;
                int gameNumber = 0;
                bool isNumber = Int32.TryParse(gameId, out gameNumber);
                if (isNumber == false)
                {
                    return false;
                }
                if (gameNumber != 1)
                {
                    return false;
                }
                foreach (ticketObj _ticket in _obj.ticket)
                {

                    string code = _ticket.code;
                    int codeNumber = 0;
                    bool isCode = Int32.TryParse(code, out codeNumber);
                    if (isCode == false)
                    {
                        return false;
                    }
                    if (gameId == "1")
                    {
                        if (code.Length != 6 || IsNumber(code) == false)
                        {
                            return false;
                        }
                    }
                    // The inner loop also counts the ticket itself, so a second hit means a
                    // duplicate; codes "123456" and "123456" return false, and the whole check is
                    // quadratic in the number of tickets.
                    int checkUnique = 0;
                    foreach (ticketObj _tempTicket in _obj.ticket)
                    {
                        if (code == _tempTicket.code)
                        {
                            ++checkUnique;
                            if (checkUnique == 2)
                            {
                                return false;
                            }
                        }
                    }


                }

            }
            catch (Exception ex)
            {
                return false;
            }
            return true;

        }
        /// <summary>
        /// Returns true when the code is already taken: either a ticket inside any buyTicketObj
        /// stored under the keys returned for the "TRANS_" pattern in DB_INDEX_DATA_USER has this
        /// code, or the key code_randomId exists in DB_INDEX_DATA_TICKET_UNIQUE_BUY. Any exception,
        /// such as an unreadable record, also returns true, so errors count as already bought.
        /// </summary>
        public static bool check_THAILAN_IS_BUY_CACHE(redisConnection _redis, string _code, string randomId)
        {
            try
            {
                var aData = _redis.getAllkeyByPattern(_redis.DB_INDEX_DATA_USER, "TRANS_");
                foreach (var _key in aData)
                {

                    // Each matching key costs a separate read and JSON parse, so the scan grows
                    // with the number of stored transactions.
                    buyTicketObj _ticketObj = JsonConvert.DeserializeObject<buyTicketObj>(_redis.getByKey(_redis.DB_INDEX_DATA_USER, _key));

                    for (int i = 0; i < _ticketObj.ticket.Length; i++)
                    {
                        if (_code == _ticketObj.ticket[i].code)
                        {
                            return true;
                        }
                    }
                }
                if (_redis.existsByKey(_redis.DB_INDEX_DATA_TICKET_UNIQUE_BUY, _code + "_" + randomId))
                {
                    return true;
                }
            }
            catch (Exception ex)
            {
                return true;
            }
            return false;

        }


        /// <summary>
        /// Checks the ticket against the comma-separated FIX_TICKET list: a six-character entry
        /// equal to the ticket, or any entry that is a suffix of it, returns true. With
        /// "12,345678", ticket "987612" matches through "12" and "345678" matches exactly. A
        /// missing or empty list returns true, and false comes back only when the list is non-empty
        /// and nothing matches.
        /// </summary>
        public static bool IsFixTicket(redisConnection _redis,string _ticket)
        {
            bool _result = false;
            try
            {
                var _fixTicket = _redis.getByKey(_redis.DB_INDEX_PARAM_CAMPAIGN, "FIX_TICKET");
                if (!string.IsNullOrEmpty(_fixTicket))
                {
                    var _arrfix = new List<string>(_fixTicket.Split(','));
                    foreach (var _tmp in _arrfix)
                    {
                        //fix 6 so
                        if (_tmp.Length == 6 && _ticket == _tmp)
                        {
                            return true;
                        }
                        // An entry longer than the ticket makes Substring throw and the catch
                        // returns true; an empty entry, for instance from a trailing comma,
                        // compares an empty suffix and also returns true.
                        if (_ticket.Substring(_ticket.Length - _tmp.Length, _tmp.Length) == _tmp)
                        {
                            return true;
                        }

                    }
                }
                else
                {
                    return true;
                }

            }
            catch (Exception ex)
            {
                return true;
            }
            return _result;
        }
    

        /// <summary>
        /// Sends a request string with requestId, msisdn, an empty otp, serviceid and
        /// subServiceCode over TCP through SocketUnSyn and reads a JSON mpsResponse back.
        /// responseCode "0" maps to "0", "404" to "23", "409" to "21", "401", "402" or "403" to
        /// "1", and anything else to "-2". A non-JSON reply such as SocketUnSyn's "-1000" fails to
        /// deserialise and ends in the catch, which also returns "-2".
        /// </summary>
        public static string chargeMPS_THAILAN(redisConnection _redis, string reqeust, string msisdn, string money,string mps_ip,string mps_port,ILog _log)
        {
            string result = "-2";
            mpsResponse _mpsRes = new mpsResponse();
            try
            {
                string mps_serivceId = string.Empty;
                string mps_subServiceCode = string.Empty;
                // The amount is matched as an exact string to one of five package codes; any other
                // amount leaves serviceid and subServiceCode empty in the request.
                if (money == "199")
                {
                    mps_serivceId = "1";
                    mps_subServiceCode = "POUKP_PACKAGE1";
                }
                else if (money == "398")
                {
                    mps_serivceId = "1";
                    mps_subServiceCode = "POUKP_PACKAGE2";
                }
                else if (money == "597")
                {
                    mps_serivceId = "1";
                    mps_subServiceCode = "POUKP_PACKAGE3";
                }
                else if (money == "769")
                {
                    mps_serivceId = "1";
                    mps_subServiceCode = "POUKP_PACKAGE4";
                }
                else if (money == "955")
                {
                    mps_serivceId = "1";
                    mps_subServiceCode = "POUKP_PACKAGE5";
                }

                var StrReq = "requestId=" + reqeust + "&msisdn=" + msisdn + "&otp=&serviceid=" + mps_serivceId + "&subServiceCode=" + mps_subServiceCode;
                _log.Info("Send MPS ip :" + mps_ip + " port: " + mps_port + " data: "  + StrReq);

                // 600000 ms is ten minutes and is passed to SocketUnSyn, which uses it only as the
                // send timeout.
                string reponsedata = CommonFunction.SocketUnSyn(StrReq, mps_ip, Convert.ToInt32(mps_port), 600000);
                _log.Info("Socket respones: " + reponsedata);
                _mpsRes = JsonConvert.DeserializeObject<mpsResponse>(reponsedata);
                _log.Info("After convert MPSRESPONSE : " + _mpsRes.ToString());
                if (_mpsRes.responseCode == "0")
                {
                    return "0";
                }
                else if (_mpsRes.responseCode == "404")
                {
                    return "23";
                }
                else if (_mpsRes.responseCode == "409")
                {
                    return "21";
                }
                else if (_mpsRes.responseCode == "401" || _mpsRes.responseCode == "402"
                    || _mpsRes.responseCode == "403")
                {
                    return "1";
                }
                else
                {
                    return "-2";
                }
            }
            catch (Exception ex)
            {
                
            }
            return result;

        }
        /// <summary>
        /// Fills a SOAP envelope with the configured username and password and the local msisdn.
        /// The reply XML in result is then read: when its error element is "0", the return element
        /// is split on '|' and the seventh field (index 6) is the package name. The name is
        /// returned upper-cased; with fewer than seven fields or any other exception the default
        /// "unknow" comes back as "UNKNOW".
        /// </summary>
        public static string chargeGWGetPackage(redisConnection _redis,string reqeust, string msisdn,ILog _log)
        {
            string package = "unknow";
            try
            {
                string _xmldata = "<soapenv:Envelope xmlns:soapenv=\"http://schemas.xmlsoap.org/soap/envelope/\" xmlns:web=\"http://webservice.billinggw.example/\">\n" +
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
                string msisdn_r = msisdn;
                // A leading "509" is removed only from numbers longer than three characters, so
                // "509123456" becomes "123456" while "509" itself stays as it is.
                if (msisdn.Length > 3)
                {
                    if (msisdn.Substring(0, 3) == "509")
                    {
                        msisdn_r = msisdn.Substring(3, msisdn.Length - 3);
                    }
                }
                string wscode = getParamObjFromRedis(_redis, "CHARGE_BASIC_WSCODE", "CHARGE_BASIC_WSCODE", "SYSTEM").values;

                var _mt_shortCode = getParamObjFromRedis(_redis, "MT_SHORT_CODE", "MT_SHORT_CODE", "SYSTEM").values;
                var _username = getParamObjFromRedis(_redis, "CHARGE_BASIC_USER", "CHARGE_BASIC_USER", "SYSTEM").values;
                var _password = getParamObjFromRedis(_redis, "CHARGE_BASIC_PASS", "CHARGE_BASIC_PASS", "SYSTEM").values;
                var _urlRequest = getParamObjFromRedis(_redis, "CHARGE_BASIC_URL", "CHARGE_BASIC_URL", "SYSTEM").values;
                
                // Placeholder replacement is plain text substitution, so values containing XML
                // special characters are inserted unescaped.
                _xmldata = _xmldata.Replace("#username#", _username);
                _xmldata = _xmldata.Replace("#password#", _password);
                _xmldata = _xmldata.Replace("#msisdn#", msisdn_r);

                _log.Info("Request :" + reqeust + ", msisdn: " + msisdn_r);
                _log.Info("View of request :" + reqeust);

                string result = "<S:Envelope xmlns:S=\"http://schemas.xmlsoap.org/soap/envelope/\">\n" +
                        "   <S:Body>\n" +
                        "      <ns2:gwOperationResponse xmlns:ns2=\"http://webservice.billinggw.example/\">\n" +
                        "         <Result>\n" +
                        "            <error>0</error>\n" +
                        "            <description>success</description>\n" +
                        "            <return>0|The transaction was done successfully</return>\n" +
                        "            <original><![CDATA[<?xml version='1.0' encoding='UTF-8'?><S:Envelope xmlns:S=\"http://schemas.xmlsoap.org/soap/envelope/\"><S:Body><ns2:chargeResponse xmlns:ns2=\"http://ws.api.vasgw.example/\"><return>0|The transaction was done successfully</return></ns2:chargeResponse></S:Body></S:Envelope>]]></original>\n" +
                        "         </Result>\n" +
                        "      </ns2:gwOperationResponse>\n" +
                        "   </S:Body>\n" +
                        "</S:Envelope>";
                _log.Info("Response :" + reqeust + ": " + result);

                string error = "-2000";
                if (!string.IsNullOrEmpty(result))
                {
                    XmlDocument xmlDoc = new XmlDocument();
                    xmlDoc.LoadXml(result);
                    error = xmlDoc.GetElementsByTagName("error").Item(0).InnerText;
                    var responseDescription = xmlDoc.GetElementsByTagName("description").Item(0).InnerText;
                    if (error == "0")
                    {
                        //success

                        var returnValue = xmlDoc.GetElementsByTagName("return").Item(0).InnerText;
                        _log.Info("ressult view :" + returnValue);

                        package = returnValue.Split('|')[6];
                        _log.Info("The packet of msisdn :" + msisdn_r + " is: " + package);
                    }
                }

            }
            catch (Exception ex)
            {

            }
            return package.ToUpper();
        }
        /// <summary>
        /// Builds the pipe-separated charge input msisdn|shortCode|fixed command|1|money|fixed
        /// prefix+request id and places it with the credentials into the SOAP template. When the
        /// reply's error element is "0", the first '|' field of the return element decides the
        /// result: "0" gives "0", "S-PRF-00025" gives "21", "55" gives "1", and any other code
        /// gives "-2".
        /// </summary>
        public static string chargeGW(redisConnection _redis, string reqeust, string msisdn, string money, ILog _log)
        {
            string result = "-2";
            try
            {
                string _xmldata = "<soapenv:Envelope xmlns:soapenv=\"http://schemas.xmlsoap.org/soap/envelope/\" xmlns:web=\"http://webservice.billinggw.example/\">\n" +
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
                string msisdn_r = msisdn;
                if (msisdn.Length > 3)
                {
                    if (msisdn.Substring(0, 3) == "509")
                    {
                        msisdn_r = msisdn.Substring(3, msisdn.Length - 3);
                    }
                }
                string wscode = getParamObjFromRedis(_redis, "CHARGE_BASIC_WSCODE", "CHARGE_BASIC_WSCODE", "SYSTEM").values;

                var _mt_shortCode = getParamObjFromRedis(_redis, "MT_SHORT_CODE", "MT_SHORT_CODE", "SYSTEM").values;
                var _username = getParamObjFromRedis(_redis, "CHARGE_BASIC_USER", "CHARGE_BASIC_USER", "SYSTEM").values;
                var _password = getParamObjFromRedis(_redis, "CHARGE_BASIC_PASS", "CHARGE_BASIC_PASS", "SYSTEM").values;
                var _urlRequest = getParamObjFromRedis(_redis, "CHARGE_BASIC_URL", "CHARGE_BASIC_URL", "SYSTEM").values;


                // For msisdn_r "123456", money "100" and request id "R1", the fields read 123456,
                // the short code, the command, 1, 100 and the fixed prefix immediately followed by
                // R1 with no separator.
                string inputCharge = msisdn_r + "|" + _mt_shortCode + "|CHARGE_NORBEBEX_LOTTO|1|"
                    + money + "|NATCOMLOTTO" + reqeust;
                _xmldata = _xmldata.Replace("#username#", _username);
                _xmldata = _xmldata.Replace("#password#", _password);
                _xmldata = _xmldata.Replace("#wscode#", wscode);
                _xmldata = _xmldata.Replace("#input#", inputCharge);
                _log.Info("Request :" + reqeust + ", input: " + inputCharge);

                result = "<S:Envelope xmlns:S=\"http://schemas.xmlsoap.org/soap/envelope/\">\n" +
                    "   <S:Body>\n" +
                    "      <ns2:gwOperationResponse xmlns:ns2=\"http://webservice.billinggw.example/\">\n" +
                    "         <Result>\n" +
                    "            <error>0</error>\n" +
                    "            <description>success</description>\n" +
                    "            <return>0|The transaction was done successfully</return>\n" +
                    "            <original><![CDATA[<?xml version='1.0' encoding='UTF-8'?><S:Envelope xmlns:S=\"http://schemas.xmlsoap.org/soap/envelope/\"><S:Body><ns2:chargeResponse xmlns:ns2=\"http://ws.api.vasgw.example/\"><return>0|The transaction was done successfully</return></ns2:chargeResponse></S:Body></S:Envelope>]]></original>\n" +
                    "         </Result>\n" +
                    "      </ns2:gwOperationResponse>\n" +
                    "   </S:Body>\n" +
                    "</S:Envelope>";
                _log.Info("Response :" + reqeust + ": " + result);

                string error = "-2000";
                if (!string.IsNullOrEmpty(result))
                {
                    XmlDocument xmlDoc = new XmlDocument();
                    xmlDoc.LoadXml(result);
                    error = xmlDoc.GetElementsByTagName("error").Item(0).InnerText;
                    var responseDescription = xmlDoc.GetElementsByTagName("description").Item(0).InnerText;
                    if (error == "0")
                    {
                        //success
                        var returnValue = xmlDoc.GetElementsByTagName("return").Item(0).InnerText;
                        _log.Info("ressult :" + returnValue);

                        // Both fields are taken by index, so a return value without a '|' throws
                        // and the catch returns result unchanged.
                        string returnCode = returnValue.Split('|')[0];
                        var returnMessage = returnValue.Split('|')[1];

                        if (returnCode == "0")
                        {
                            result = "0";
                        }
                        else if (returnCode == "S-PRF-00025")
                        {
                            result = "21";
                        }
                        else if (returnCode == "55")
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
        /// Posts a SOAP top-up request through sendPostXML with a 300000 ms (five-minute) timeout.
        /// The return value only signals that no exception occurred: it is "0" even when the
        /// gateway reports an error or sendPostXML gives back "" after a failure. The gateway
        /// outcome is in errCode and errMsg, which keep "-1" and "Flase" unless the reply's error
        /// element is "0", in which case they take the first two '|' fields of the return element.
        /// </summary>
        public static string topupBasicAcount(redisConnection _redis, string reqeust, string msisdn, string money,out string transId,out string errCode, out string errMsg, ILog _log)
        {
            transId = reqeust;
            errCode = "-1";
            errMsg = "Flase";
            string result = "-1";
            try
            {
                string xmlData = "<soapenv:Envelope xmlns:soapenv=\"http://schemas.xmlsoap.org/soap/envelope/\" xmlns:web=\"http://webservice.billinggw.example/\">\n" +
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
                string msisdn_r = msisdn;
                if (msisdn.Length > 3)
                {
                    if (msisdn.Substring(0, 3) == "509")
                    {
                        msisdn_r = msisdn.Substring(3, msisdn.Length - 3);
                    }
                }
                string wscode = getParamObjFromRedis(_redis, "TOPUP_BASIC_WSCODE", "TOPUP_BASIC_WSCODE","SYSTEM").values;

                var _mt_shortCode = getParamObjFromRedis(_redis, "MT_SHORT_CODE", "MT_SHORT_CODE","SYSTEM").values;
                var _username = getParamObjFromRedis(_redis, "TOPUP_BASIC_USER", "TOPUP_BASIC_USER", "SYSTEM").values;
                var _password = getParamObjFromRedis(_redis, "TOPUP_BASIC_PASS", "TOPUP_BASIC_PASS", "SYSTEM").values;
                var _urlRequest = getParamObjFromRedis(_redis, "TOPUP_BASIC_URL", "TOPUP_BASIC_URL", "SYSTEM").values;
               
                // Unlike the charge input, the amount is sent with ".0" appended and an extra 0
                // field after it; money "50" becomes "50.0|0|" followed by the fixed prefix and
                // request id.
                string inputCharge = msisdn_r + "|" + _mt_shortCode + "|ADD_NORBEBEX_LOTTO|1|"
                    + money + ".0|0|NATCOMLOTTO" + reqeust ;
                xmlData = xmlData.Replace("#username#", _username);
                xmlData = xmlData.Replace("#password#", _password);
                xmlData = xmlData.Replace("#wscode#", wscode);
                xmlData = xmlData.Replace("#input#", inputCharge);
                _log.Info("Request :" + reqeust + ", input: " + inputCharge );
                //start post

                string response = sendPostXML(_urlRequest, "300000", xmlData);
                _log.Info("Response :" + reqeust + ": " + response);

                string error = "-2000";
                if (!string.IsNullOrEmpty(response))
                {
                    XmlDocument xmlDoc = new XmlDocument();
                    xmlDoc.LoadXml(response);
                    error = xmlDoc.GetElementsByTagName("error").Item(0).InnerText;
                    var responseDescription = xmlDoc.GetElementsByTagName("description").Item(0).InnerText;
                    if (error == "0")
                    {
                        //success
                        
                        var returnValue = xmlDoc.GetElementsByTagName("return").Item(0).InnerText;
                        _log.Info("ressult :" + returnValue);
                        errCode = returnValue.Split('|')[0];
                        errMsg = returnValue.Split('|')[1];
                       
                    }
                }
                result = "0";
                
            }
            catch (Exception ex)
            {
                
            }
            return result;

        }
       
        /// <summary>
        /// Builds a signed JSON request for the wallet service. accessKey is the SHA-256 hex of the
        /// configured private key followed by the request id; functionParams is Base64 of
        /// {"msisdn":...,"amount":...}; the signature is the lowercase hex HMAC-SHA256, keyed with
        /// the private key, of a template listing the fields in alphabetical order. The result is
        /// "0" whenever the call and parsing finish, with the wallet's response code and
        /// description in errCode and errMsg only when Status is "200"; otherwise errCode and
        /// errMsg stay "-1" and "false".
        /// </summary>
        public static string topupToWallet(redisConnection _redis, string reqeust, string msisdn, string money, out string transId, out string errCode, out string errMsg, ILog _log)
        {
            transId = reqeust;
            errCode = "-1";
            errMsg = "false";
            string result = "-1";
            try
            {
                string subRequest = "{\n" +
                    "    \"partnerCode\": \"#partnerCode#\",\n" +
                    "    \"accessKey\": \"#accessKey#\",\n" +
                    "    \"requestId\": \"#requestId#\",\n" +
                    "    \"requestTime\": \"#requestTime#\",\n" +
                    "    \"requestInfo\": \"#requestInfo#\",\n" +
                    "    \"functionName\": \"#functionName#\",\n" +
                    "    \"functionParams\": \"#functionParams#\",\n" +
                    "    \"signature\": \"#signature#\"\n" +
                    "}";
                string keyPrivate = getParamObjFromRedis(_redis, "TOPUP_WALLET_KEY_PRIVATE", "TOPUP_WALLET_KEY_PRIVATE","SYSTEM").values;
                string partnerCode = getParamObjFromRedis(_redis, "TOPUP_WALLET_PARTNER_CODE", "TOPUP_WALLET_PARTNER_CODE","SYSTEM").values;
                string urlRequest = getParamObjFromRedis(_redis, "TOPUP_WALLET_URL", "TOPUP_WALLET_URL","SYSTEM").values;
                string requestInfo = getParamObjFromRedis(_redis, "TOPUP_WALLET_CONTEN_PAY", "TOPUP_WALLET_CONTEN_PAY","SYSTEM").values;
                

                // The request id is part of the hashed input, so each request carries a different
                // accessKey.
                string _accessKey = CommonFunction.Sha256Hash(keyPrivate + reqeust);
                // Local time with milliseconds; the same string goes into both the signature and
                // the body, so the two must not be formatted separately.
                string _requestTime = DateTime.Now.ToString("yyyy-MM-ddTHH:mm:ss.fff");
                string _functionName = "dc92836b9910aecce8f4b216eeeb5506fd8de7a12f224a8938ddd3b79c500a1e";
                string _msisdnTemp = msisdn;
                // The opposite of the stripping in the gateway calls: "123456" becomes
                // "509123456", while numbers already starting with "509" or three characters or
                // shorter are sent unchanged.
                if (msisdn.Length > 3)
                {
                    if (msisdn.Substring(0, 3) != "509")
                    {
                        _msisdnTemp = "509" + msisdn;
                    }
                }
                

                _log.Info("topup for msisdn: " + _msisdnTemp);

                _log.Info("topupToWallet :" + reqeust + ", _msisdnTemp: " + _msisdnTemp);
                // params
                string subParams = Base64Encode("{\"msisdn\":" + _msisdnTemp + ",\"amount\":" + money + "}");

                //ki du lieu
                string _signature = "{accessKey=$accessKey&functionName=$functionName&functionParams=$functionParams&partnerCode=$partnerCode&requestId=$requestId&requestInfo=$requestInfo&requestTime=$requestTime}";
                // Each $name placeholder is replaced by the same value that goes into the body;
                // the signed text and the posted fields must agree exactly for the signature to
                // verify.
                _signature = _signature.Replace("$accessKey", _accessKey);
                _signature = _signature.Replace("$functionName", _functionName);
                _signature = _signature.Replace("$functionParams", subParams);
                _signature = _signature.Replace("$partnerCode", partnerCode);
                _signature = _signature.Replace("$requestId", reqeust);
                _signature = _signature.Replace("$requestInfo", requestInfo);
                _signature = _signature.Replace("$requestTime", _requestTime);

                //ki du lieu
                _signature = HMACSHA256Encode(_signature, keyPrivate);

                // gan du lieu
                subRequest = subRequest.Replace("#partnerCode#", partnerCode);
                subRequest = subRequest.Replace("#accessKey#", _accessKey);
                subRequest = subRequest.Replace("#requestId#", reqeust);
                subRequest = subRequest.Replace("#requestTime#", _requestTime);
                subRequest = subRequest.Replace("#requestInfo#", requestInfo);
                subRequest = subRequest.Replace("#functionName#", _functionName);
                subRequest = subRequest.Replace("#functionParams#", subParams);
                subRequest = subRequest.Replace("#signature#", _signature);
                
                // SendPost has no catch of its own, so network failures surface here and are
                // logged; a non-success status comes back as its status name (for example
                // "NotFound"), which is not valid JSON and also ends in the catch with result
                // "-1".
                string _result = SendPost(urlRequest, subRequest,_log);

                _log.Info("Response :" + reqeust + ": " + _result);
                // The wallet reply is expected to carry Status and a Result holding ResponseCode
                // and ResponseDescription.
                topupWalletResponseObj _topupWalletResponseObj = JsonConvert.DeserializeObject<topupWalletResponseObj>(_result);
                if (_topupWalletResponseObj.Status == "200")
                {
                    errCode = _topupWalletResponseObj.Result.ResponseCode;
                    errMsg = _topupWalletResponseObj.Result.ResponseDescription;
                    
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
        /// Asks the wallet service whether an account exists for the msisdn. The result is "1" for
        /// AccountState "1" with Role "EU", "2" for AccountState "-1", "3" for any other state or
        /// role when Status is "200", and "-1" when Status differs or anything throws.
        /// </summary>
        public static string checkExistsWallet(redisConnection _redis, string reqeust, string msisdn, ILog _log)
        {
            string result = "-1";
            try
            {
                string jsonData = "{\n" +
                    "    \"username\": \"$user\",\n" +
                    "    \"password\": \"$pass\",\n" +
                    "    \"msisdn\": \"$msisdn\",\n" +
                    "    \"requestId\": \"$reqeust\"\n" +
                    "}";
                var _User = getParamObjFromRedis(_redis, "TOPUP_WALLET_CHECK_USER", "TOPUP_WALLET_CHECK_USER", "SYSTEM").values;
                var _passWordSource = getParamObjFromRedis(_redis, "TOPUP_WALLET_CHECK_PASS", "TOPUP_WALLET_CHECK_PASS", "SYSTEM").values;
               
                var _urlRequest = getParamObjFromRedis(_redis, "TOPUP_WALLET_CHECK_URL", "TOPUP_WALLET_CHECK_URL", "SYSTEM").values;


                // The password is never sent in plain form: it is hashed together with the request
                // id, so the value changes with every request.
                var _passWordEncode = CommonFunction.Sha256Hash(_passWordSource + reqeust);
                _log.Info("accessKey: " + _passWordEncode);

                // The values are inserted into JSON text without escaping, so a quote or backslash
                // in them breaks the document.
                jsonData = jsonData.Replace("$user", _User);
                jsonData = jsonData.Replace("$pass", _passWordEncode);
                jsonData = jsonData.Replace("$msisdn", msisdn);
                jsonData = jsonData.Replace("$reqeust", reqeust);
                


                _log.Info("Request :" + reqeust + ", jsomPost: " + jsonData);
                //start post

                string response = SendPost(_urlRequest, jsonData, _log);
                _log.Info("Response :" + reqeust + ": " + response);
                walletCheckExists _responseObj = JsonConvert.DeserializeObject<walletCheckExists>(response);
                if (_responseObj.Status == "200" )
                {
                    if (_responseObj.Result.AccountState == "1"
                        && _responseObj.Result.Role == "EU")
                    {
                        result = "1";//tồn tại
                    }
                    else if (_responseObj.Result.AccountState == "-1")
                    {
                        result = "2";//da bi khoa
                    }
                    else
                    {
                        result = "3";//chua dang ky wallet
                    } 
                }


            }
            catch (Exception ex)
            {

            }
            return result;

        }

        /// <summary>
        /// Posts the string as UTF-8 application/json with a new HttpClient per call and a
        /// five-minute timeout, blocking on .Result. A success status returns the body; any other
        /// status returns only the status name, such as "InternalServerError". Transport failures
        /// and timeouts are thrown to the caller, wrapped in an AggregateException by .Result.
        /// </summary>
        public static string SendPost(string url, string str, ILog _log)
        {

            _log.Info("start port URL: " + url);
            _log.Info("Reqeust: " + str);
            var httpContent = new StringContent(str, Encoding.UTF8, "application/json");
            using (var client = new HttpClient())
            {
                client.Timeout = new TimeSpan(0, 5, 0);
                var response = client.PostAsync(url, httpContent).Result;

                if (response.IsSuccessStatusCode)
                {
                    string res_result = response.Content.ReadAsStringAsync().Result;
                    _log.Info("Response: " + res_result);
                    return res_result;
                }
                else
                {
                    _log.Info("Post not succssss: " + response.IsSuccessStatusCode.ToString());
                    return response.StatusCode.ToString();
                }

            }

        }

        /// <summary>
        /// Posts the XML as UTF-8 text/xml and returns the response body. The timeout string is
        /// parsed as milliseconds; a non-numeric timeout, a connection failure or an error status
        /// (GetResponse throws WebException for those) all return "".
        /// </summary>
        public static string sendPostXML(string api_path, string timeout, string xml)
        {
            var result = "";
            try
            {
               
                HttpWebRequest httpWebRequest = (HttpWebRequest)WebRequest.Create(api_path);

                byte[] bytes = Encoding.UTF8.GetBytes(xml);
                httpWebRequest.ContentType = "text/xml; encoding='utf-8'";
                httpWebRequest.ContentLength = bytes.Length;
                httpWebRequest.Method = "POST";
                httpWebRequest.Timeout = Convert.ToInt32(timeout);
                // ContentLength is set beforehand, so exactly that many bytes must be written and
                // the stream closed before GetResponse is called.
                Stream requestStream = httpWebRequest.GetRequestStream();
                requestStream.Write(bytes, 0, bytes.Length);
                requestStream.Close();
                using WebResponse response = httpWebRequest.GetResponse();
                result = (new StreamReader(response.GetResponseStream())).ReadToEnd();
            }
            catch (Exception ex)
            {
               
            }
            return result;
        }
        /// <summary>
        /// Creates or overwrites the file, writes the text followed by a line break, and returns
        /// false if the file cannot be opened or written.
        /// </summary>
        public static bool WriteTextFile(string fileName, string t)
        {
            TextWriter writeFile;
            try
            {
                writeFile = new StreamWriter(fileName);
            }
            catch (Exception e)
            {
                return false;
            }
            try
            {
                using (writeFile)
                {
                    writeFile.WriteLine(t);
                }
            }
            catch (Exception e)
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Returns the text between the first FirstString and the first LastString: for "a[bc]d"
        /// with "[" and "]", Pos1 is 2 and Pos2 is 4, giving "bc". If LastString is missing or
        /// occurs before the end of FirstString, Substring throws ArgumentOutOfRangeException to
        /// the caller.
        /// </summary>
        public static string subStrBetween(string STR, string FirstString, string LastString)
        {
            int Pos1 = STR.IndexOf(FirstString) + FirstString.Length;
            int Pos2 = STR.IndexOf(LastString);
            return STR.Substring(Pos1, Pos2 - Pos1);
        }
        /// <summary>
        /// Drops everything up to and including the first occurrence of the key: "id=42" with "="
        /// gives "42". A missing one-character key leaves the string unchanged, because IndexOf
        /// gives -1 and the length brings Pos1 back to 0.
        /// </summary>
        public static string stringRemoveFrom0ToString(string STR, string Stringkey)
        {
            int Pos1 = STR.IndexOf(Stringkey) + Stringkey.Length;
            return STR.Remove(0, Pos1);
        }
        /// <summary>
        /// Returns the single character just before the first occurrence of the key: "ab=c" with
        /// "=" gives "b". A key at index 0 or not found makes Substring throw.
        /// </summary>
        public static string stringGet1CharFirstString(string STR, string Stringkey)
        {
            int Pos1 = STR.IndexOf(Stringkey);
            return STR.Substring(Pos1 - 1, 1);
        }

        /// <summary>
        /// Hashes the UTF-8 bytes and returns 64 lowercase hex characters.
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
                    // "x2" pads each byte to two digits, so 0x0A becomes "0a" and the length stays
                    // fixed.
                    builder.Append(bytes[i].ToString("x2"));
                }
                return builder.ToString();
            }
        }
        /// <summary>
        /// UTF-8 bytes converted to standard Base64 with padding.
        /// </summary>
        public static string Base64Encode(string plainText)
        {
            var plainTextBytes = Encoding.UTF8.GetBytes(plainText);
            return Convert.ToBase64String(plainTextBytes);
        }

        /// <summary>
        /// Throws FormatException when the input is not valid Base64.
        /// </summary>
        public static string Base64Decode(string base64EncodedData)
        {
            var base64EncodedBytes = Convert.FromBase64String(base64EncodedData);
            return Encoding.UTF8.GetString(base64EncodedBytes);
        }
        /// <summary>
        /// Key and message are both encoded as ASCII, so any non-ASCII character becomes '?' before
        /// hashing; the result is 64 lowercase hex characters.
        /// </summary>
        public static string HMACSHA256Encode(String input, String key)
        {

            byte[] keyByte = new ASCIIEncoding().GetBytes(key);
            using HMACSHA256 hmacsha256 = new HMACSHA256(keyByte);
            using (var stream = new MemoryStream(Encoding.ASCII.GetBytes(input)))
            {
                return byteToHex(hmacsha256.ComputeHash(stream));
            }

        }

        /// <summary>
        /// BitConverter gives "0A-1B-..."; removing the dashes and lowering the case gives
        /// "0a1b...".
        /// </summary>
        private static string byteToHex(byte[] hash)
        {
            return BitConverter.ToString(hash).Replace("-", "").ToLower();
        }

        /// <summary>
        /// Same conversion as byteToHex but in upper case, so the two must not be mixed when
        /// comparing hashes.
        /// </summary>
        public static string ByteArrayToHexString(byte[] ba)
        {
            StringBuilder hex = new StringBuilder(ba.Length * 2);
            foreach (byte b in ba)
            {
                hex.AppendFormat("{0:X2}", b);
            }
            return hex.ToString();
        }
        /// <summary>
        /// True only for values that fit in an Int32: "12345678901" gives false, while a leading
        /// sign or surrounding whitespace is accepted.
        /// </summary>
        public static bool IsNumber(string aNumber)
        {
            int x;
            return int.TryParse(aNumber, out x);
        }

        /// <summary>
        /// Opens a TCP connection, writes the ASCII bytes of msg, then reads until the remote side
        /// closes the connection and decodes the whole reply as ASCII. The timeout is applied only
        /// to sending; the read loop has no limit of its own. "-1000" is returned for
        /// ArgumentNullException or SocketException during connect; other exceptions, such as
        /// IOException during the read, reach the caller.
        /// </summary>
        public static string SocketUnSyn(string msg, string host, int port, int timeout)
        {
            string res = "-1000";
            TcpClient client = null;
            System.Net.Sockets.NetworkStream stream = null;

            try
            {
                Byte[] data = System.Text.Encoding.ASCII.GetBytes(msg);
                client = new TcpClient(host, port);
                client.SendTimeout = timeout;
                stream = client.GetStream();

                //Sent data

                BinaryWriter writer = new BinaryWriter(stream);
                // BinaryWriter.Write(byte[]) sends the raw bytes with no length prefix, so the
                // peer sees exactly the message text.
                writer.Write(data);
                string responseData = String.Empty;

                //Received data
                Byte[] bytes = new Byte[1024];
                using (var ms = new MemoryStream())
                {
                    int read;
                    // Read returns 0 only when the peer shuts down its side, so a server that
                    // keeps the connection open keeps this loop waiting.
                    while ((read = stream.Read(bytes, 0, bytes.Length)) > 0)
                    {
                        ms.Write(bytes, 0, read);
                    }
                    // Collecting all chunks before decoding keeps a reply that spans several
                    // 1024-byte reads in one piece.
                    responseData = System.Text.Encoding.ASCII.GetString(ms.ToArray(), 0, (int)ms.Length);
                }
                stream.Close();
                client.Close();
                res = responseData;
            }
            catch (ArgumentNullException e)
            {
                stream.Close();
                client.Close();
                return "-1000";
            }
            catch (SocketException e)
            {
                return "-1000";
            }
            return res;

        }
    }
}
