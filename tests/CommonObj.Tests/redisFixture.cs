using System;
using CommonObj.common;
using CommonObj.model;
using log4net;
using Xunit;

// Every test class shares one Redis server, so they run one after another.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace CommonObj.Tests
{
    /// <summary>
    /// Connects to the Redis on 127.0.0.1 at REDIS_PORT (default 6379) and empties it before each test.
    /// </summary>
    public abstract class redisFixture : IDisposable
    {
        public static readonly string REDIS_PORT = Environment.GetEnvironmentVariable("REDIS_PORT") ?? "6379";

        protected readonly redisConnection _redis = new redisConnection("127.0.0.1", REDIS_PORT, "");
        protected readonly ILog _log = LogManager.GetLogger(typeof(redisFixture));

        protected redisFixture()
        {
            Assert.True(_redis.connet(), "no Redis on 127.0.0.1:" + REDIS_PORT);
            _redis.clearAllDatabase();
        }

        protected void setParam(string code, string values)
        {
            var param = new paramObj { code = code, codeGroup = code, channel = "SYSTEM", values = values };
            _redis.setByKey(_redis.DB_INDEX_PARAM_CAMPAIGN, "PARAM_" + code + "_" + code + "_SYSTEM", param.ToString());
        }

        public virtual void Dispose()
        {
            _redis.close();
        }
    }
}
