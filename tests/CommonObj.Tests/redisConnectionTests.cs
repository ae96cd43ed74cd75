/*
 * Exercises redisConnection against a live Redis server that redisFixture empties before each
 * test. It covers storing, reading, expiring and deleting single keys, and listing, expiring and
 * deleting keys by prefix or by glob. It also covers counting and flushing databases, and a
 * pattern delete that runs while other calls go to another database. The last test expects a
 * connection to a port with no server to return false, null or 0 instead of throwing.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using CommonObj.common;
using CommonObj.stubs;
using Xunit;

namespace CommonObj.Tests
{
    public class redisConnectionTests : redisFixture
    {
        [Fact]
        public void storesReadsExpiresAndDeletesKeys()
        {
            Assert.True(_redis.isConnet());
            Assert.True(_redis.Ping(0));

            _redis.setByKey(3, "USER_A", "a");
            // The value written by the async set is expected to be readable by getByKey just
            // after.
            _redis.setByKeyAsync(3, "USER_B", "b");
            Assert.Equal("a", _redis.getByKey(3, "USER_A"));
            Assert.Equal("b", _redis.getByKey(3, "USER_B"));
            Assert.True(_redis.existsByKey(3, "USER_A"));
            Assert.Null(_redis.getByKey(3, "USER_C"));

            _redis.setByKey(3, "USER_T", "t", TimeSpan.FromSeconds(100));
            _redis.setKeyTimeOut(3, "USER_A", TimeSpan.FromSeconds(50));
            // KeyTimeToLive is the StackExchange.Redis call. The range allows for the seconds that
            // pass between setting the expiry and reading it back.
            Assert.InRange(_redis.redis.GetDatabase(3).KeyTimeToLive("USER_T").Value.TotalSeconds, 90, 100);
            Assert.InRange(_redis.redis.GetDatabase(3).KeyTimeToLive("USER_A").Value.TotalSeconds, 40, 50);

            _redis.delByKey(3, "USER_A");
            _redis.delByKeyAsync(3, "USER_B");
            Assert.False(_redis.existsByKey(3, "USER_A"));
            Assert.False(_redis.existsByKey(3, "USER_B"));

            _redis.close();
            Assert.False(_redis.isConnet());
        }

        [Fact]
        public void aCallOnAnotherStoreDoesNotRedirectAPatternDelete()
        {
            // The same 200 key names exist in both databases. While the delete on database 4 runs
            // on another task, the loop keeps calling into database 3. Afterwards database 4 must
            // be empty and database 3 must still hold all 200 keys.
            for (int i = 0; i < 200; i++)
            {
                _redis.setByKey(3, "TRANS_" + i, "3");
                _redis.setByKey(4, "TRANS_" + i, "4");
            }
            Task deleting = Task.Run(() => _redis.delAllkeyByPattern(4, "TRANS_"));
            while (!deleting.IsCompleted)
            {
                _redis.existsByKey(3, "TRANS_0");
            }
            Assert.Equal(0, _redis.getSizeDatabase(4));
            Assert.Equal(200, _redis.getSizeDatabase(3));
        }

        [Fact]
        public void listsExpiresAndDeletesByPrefix()
        {
            _redis.setByKey(4, "TRANS_1", "1");
            _redis.setByKey(4, "TRANS_2", "2");
            _redis.setByKey(4, "OTHER_TRANS_3", "3");

            // A prefix matches only at the start, so OTHER_TRANS_3 is left out. The keys are
            // sorted because their order is not fixed.
            Assert.Equal(new[] { "TRANS_1", "TRANS_2" }, _redis.getAllkeyByPattern(4, "TRANS_").OrderBy(k => k));
            // the regex form takes a glob as given, with no "*" added
            Assert.Equal(new[] { "OTHER_TRANS_3" }, _redis.getAllkeyByPatternRegex(4, "*_TRANS_?"));
            // Used as a glob, "TRANS_" matches only a key named exactly TRANS_, and there is none.
            Assert.Empty(_redis.getAllkeyByPatternRegex(4, "TRANS_"));

            _redis.setTimeOutAllkeyByPattern(4, "TRANS_", TimeSpan.FromSeconds(30));
            Assert.NotNull(_redis.redis.GetDatabase(4).KeyTimeToLive("TRANS_2"));
            // A null time-to-live means the key has no expiry, so only keys that start with the
            // prefix were given one.
            Assert.Null(_redis.redis.GetDatabase(4).KeyTimeToLive("OTHER_TRANS_3"));

            _redis.delAllkeyByPattern(4, "TRANS_");
            // An empty prefix lists every key left in the database.
            Assert.Equal(new[] { "OTHER_TRANS_3" }, _redis.getAllkeyByPattern(4, ""));
        }

        [Fact]
        public void sizesAndFlushesStores()
        {
            _redis.setByKey(5, "A", "1");
            _redis.setByKey(5, "B", "2");
            _redis.setByKey(6, "C", "3");
            Assert.Equal(2, _redis.getSizeDatabase(5));

            // Only database 5 is flushed; database 6 keeps its key until clearAllDatabase.
            _redis.clearIdxDatabase(5);
            Assert.Equal(0, _redis.getSizeDatabase(5));
            Assert.Equal(1, _redis.getSizeDatabase(6));

            _redis.clearAllDatabase();
            Assert.Equal(0, _redis.getSizeDatabase(6));
        }

        [Fact]
        public void failsQuietlyWithoutAServer()
        {
            // isConnet and getAllkeyByPattern are called before connet. The list call must give
            // null, not an empty list.
            var down = new redisConnection("127.0.0.1", billingGateway.getFreePort().ToString(), "");
            Assert.False(down.isConnet());
            Assert.Null(down.getAllkeyByPattern(0, "TRANS_"));

            Assert.False(down.connet());
            Assert.False(down.isConnet());
            Assert.False(down.Ping(0));
            Assert.Null(down.getByKey(0, "A"));
            Assert.Equal(0, down.getSizeDatabase(0));
            // close on a connection that never connected must not throw.
            down.close();
        }
    }
}
