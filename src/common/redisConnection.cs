/*
 * Wraps one StackExchange.Redis connection to a single server and exposes string get, set, expire
 * and delete operations on numbered logical databases. The constructor only stores the address and
 * password, and connet must succeed before any other call reaches the server. Every operation asks
 * the shared multiplexer for a database or server handle on each call. Each operation catches its
 * own exceptions and reports failure as false, null, zero or nothing, so callers can't tell an
 * error from an empty result.
 */
using System;
using System.Collections.Generic;
using StackExchange.Redis;

namespace CommonObj.common
{
    public class redisConnection
    {
        /// <summary>
        /// Logical database numbers that callers pass as dbIndex, grouping different kinds of data
        /// on one server.
        /// </summary>
        public int DB_INDEX_PARAM_CAMPAIGN { get; } = 0;
        public int DB_INDEX_TOKEN { get; } = 1;
        public int DB_INDEX_BLACKLIST { get; } = 2;
        public int DB_INDEX_DATA_USER { get; } = 3;
        public int DB_INDEX_DATA_TICKET_UNIQUE_BUY { get; } = 4;
        public int DB_INDEX_DATA_TICKET_UNIQUE_FREE { get; } = 5;
        public int DB_INDEX_DATA_TICKET_SEARCH { get; } = 6;

        public int TOKEN_TIMEOUT_DEFAULT { get; } = 600000000;

        public string ip { get; set; }
        public string port { get; set; }
        public string pass { get; set; }
        /// <summary>
        /// Null until connet succeeds; a failed connet leaves whatever value it held before.
        /// </summary>
        public ConnectionMultiplexer redis { get; set; }
        public IDatabase database { get; set; }

        public string REDIS_SYN_TICKET_STATUS { get; } = "REDIS_SYN_TICKET_STATUS";
        public string REDIS_IS_RUNNING { get; } = "REDIS_IS_RUNNING";
        public string REDIS_IS_CHECK_TICKET_DB { get; } = "REDIS_IS_CHECK_TICKET_DB";
        

        public redisConnection(string _ip, string _port, string _pass)
        {
            ip = _ip;
            port = _port;
            pass = _pass;
        }

        public bool connet()
        {
            bool result = true;
            try
            {
                // Builds a connection string such as "host:6379,password=...,allowAdmin=true";
                // allowAdmin lets the flush methods below run server-level commands. Connect
                // blocks until it connects or throws, and a throw becomes a false return.
                redis = ConnectionMultiplexer.Connect(ip + ":" + port + ",password=" + pass + ",allowAdmin=true");
            }
            catch (Exception e)
            {
                result = false;
            }
            return result;
        }

        public void close()
        {
            try
            {
                // Throws, and is silently ignored, when connet never succeeded and redis is null.
                redis.Close();
            }
            catch (Exception e) { }
        }

        public bool isConnet()
        {
            try
            {
                // Covers the state before connet or after a failed first connet.
                if (redis == null)
                {
                    return false;
                }
                else
                {
                    if (redis.IsConnected)
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
            }
            catch (Exception e)
            {
                return false;
            }
        }

        public bool Ping(int dbIndex)
        {
            try
            {
                // Each call takes its own handle on the store, so calls on other threads with other
                // indices can't redirect it.
                IDatabase database = redis.GetDatabase(dbIndex);
                // Treats a round trip slower than five seconds like an error, so a reachable but
                // slow server still reports false.
                if (database.Ping().TotalSeconds > 5)
                {
                    return false;
                }
                return true;
            }
            catch (Exception e)
            {
                return false;
            }
        }

        public bool existsByKey(int dbIndex, string key)
        {
            try
            {
                IDatabase database = redis.GetDatabase(dbIndex);
                return database.KeyExists(key);
            }
            catch (Exception e)
            {
                return false;
            }
        }


        public string getByKey(int dbIndex, string key)
        {
            string result = null;
            try
            {
                IDatabase database = redis.GetDatabase(dbIndex);
                // RedisValue converts to string implicitly; a missing key yields null, the same as
                // a failed call.
                result = database.StringGet(key);
            }
            catch (Exception e) {
                result = null;
            }
            return result;
        }

        public void setByKey(int dbIndex, string key, string values)
        {
            try
            {
                IDatabase database = redis.GetDatabase(dbIndex);
                database.StringSet(key, values);
            }
            catch (Exception e)
            {
            }
        }

        public void setByKeyAsync(int dbIndex, string key, string values)
        {
            try
            {
                IDatabase database = redis.GetDatabase(dbIndex);
                // The returned task is discarded, so the method returns before the write completes
                // and a failure of the write itself never reaches this catch.
                database.StringSetAsync(key, values);
            }
            catch (Exception e)
            {
            }
        }

        public void setByKey(int dbIndex, string key, string values, TimeSpan t)
        {
            try
            {
                IDatabase database = redis.GetDatabase(dbIndex);
                // Value and expiry are written in one command, unlike calling setByKey then
                // setKeyTimeOut.
                database.StringSet(key, values, t);
            }
            catch (Exception e)
            {
            }
        }

        public void setKeyTimeOut(int dbIndex, string key, TimeSpan t)
        {
            try
            {
                IDatabase database = redis.GetDatabase(dbIndex);
                // On a key that doesn't exist this changes nothing, and the library's result is
                // ignored.
                database.KeyExpire(key, t);
            }
            catch (Exception e)
            {
            }
        }

        public void setTimeOutAllkeyByPattern(int dbIndex, string _pattern, TimeSpan t)
        {
            try
            {
                // The endpoint must be written as in the connection string, since server-level
                // commands go to that one server.
                IServer server = redis.GetServer(ip + ":" + port);

                IDatabase database = redis.GetDatabase(dbIndex);
                // The trailing star turns the argument into a prefix match, so "user" matches
                // "user:1" and "users". Keys are fetched in batches of 250 and each expire is a
                // separate round trip.
                foreach (var key in server.Keys(dbIndex, pattern: _pattern + "*", pageSize: 250))
                {
                    database.KeyExpire(key, t);
                }
            }
            catch (Exception e)
            {
            }
        }

        public void delByKey(int dbIndex, string key)
        {
            try
            {
                IDatabase database = redis.GetDatabase(dbIndex);
                database.KeyDelete(key);
            }
            catch (Exception e)
            {
            }
        }

        public void delByKeyAsync(int dbIndex, string key)
        {
            try
            {
                IDatabase database = redis.GetDatabase(dbIndex);
                // As with setByKeyAsync, the task is discarded, so the delete may still be pending
                // when this returns.
                database.KeyDeleteAsync(key);
            }
            catch (Exception e)
            {
            }
        }

        public void delAllkeyByPattern(int dbIndex, string _pattern)
        {
            try
            {
                IServer server = redis.GetServer(ip + ":" + port);

                IDatabase database = redis.GetDatabase(dbIndex);
                // Keys are deleted one by one while being enumerated; an exception partway leaves
                // earlier keys deleted and later ones in place.
                foreach (var key in server.Keys(dbIndex, pattern: _pattern + "*", pageSize: 250))
                {
                    database.KeyDelete(key);
                }
            }
            catch (Exception e)
            {
            }
        }

        public List<string> getAllkeyByPattern(int dbIndex, string _pattern)
        {
            List<string> lsResult = new List<string>();
            try
            {
                IServer server = redis.GetServer(ip + ":" + port);

                foreach (var key in server.Keys(dbIndex, pattern: _pattern + "*", pageSize: 250))
                {
                    // An empty list means no key matched, while null below means the enumeration
                    // failed.
                    lsResult.Add(key.ToString());
                }
                return lsResult;
            }
            catch (Exception e)
            {
                return null;
            }
        }

        public List<string> getAllkeyByPatternRegex(int dbIndex, string _pattern)
        {
            List<string> lsResult = new List<string>();
            try
            {
                IServer server = redis.GetServer(ip + ":" + port);

                // The pattern is passed unchanged as a Redis glob pattern, with no star appended
                // and the default page size.
                foreach (var key in server.Keys(dbIndex, pattern: _pattern))
                {
                    lsResult.Add(key.ToString());
                }
                return lsResult;
            }
            catch (Exception e)
            {
                return null;
            }
        }

        public long getSizeDatabase(int dbIndex)
        {
            long lResult = 0;
            try
            {
                IServer server = redis.GetServer(ip + ":" + port);
                // Zero is returned both for an empty database and on failure.
                lResult = server.DatabaseSize(dbIndex);
            }
            catch (Exception e) { }
            return lResult;
        }

        public void clearAllDatabase()
        {
            try
            {
                IServer server = redis.GetServer(ip + ":" + port);
                // Removes every key in every logical database on this server, not only the indices
                // declared above.
                server.FlushAllDatabases();
            }
            catch (Exception e) { }
        }

        public void clearIdxDatabase(int dbIndex)
        {
            try
            {
                IServer server = redis.GetServer(ip + ":" + port);
                // Empties only the given logical database; allowAdmin from connet is what lets
                // this command run.
                server.FlushDatabase(dbIndex);
            }
            catch (Exception e) { }
        }
    }
}
