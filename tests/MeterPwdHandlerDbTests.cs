using System;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using Jaltelio.Common.CommonCore.Configuration;
using Jaltelio.Common.Hardware.WaterMeter.Genesis.GenesisPwd;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Starts the password service stand-in on 127.0.0.1 with its shipped data file, once for all tests.
    /// </summary>
    public class PasswordService
    {
        public PasswordService()
        {
            // Port 0 lets the OS pick a free port; the listener stops at once so the service can
            // bind that port.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();

            string[] args = { AppContext.BaseDirectory + "meters.json", "http://127.0.0.1:" + port };
            // The entry point blocks in app.Run, so it gets its own thread, marked background so
            // it cannot keep the test process alive.
            new Thread(() => Assembly.Load("PasswordService").EntryPoint.Invoke(null, new object[] { args })) { IsBackground = true }.Start();
            ServiceUrls.BaseUrl = "http://127.0.0.1:" + port + "/";

            // Polls every 100 ms, at most 100 times (about 10 s), until PCB0001 answers, so tests
            // don't start before the service listens.
            for (int i = 0; i < 100 && !MeterPwdHandlerDb.RequestPwdFileFromDb("PCB0001", out _); i++)
                Thread.Sleep(100);
        }
    }

    /// <summary>
    /// xUnit creates one PasswordService for all tests in this class.
    /// </summary>
    public class MeterPwdHandlerDbTests : IClassFixture<PasswordService>
    {
        [Fact]
        public void GetPasswordFromDbReadsTheStoredPassword()
        {
            Assert.True(MeterPwdHandlerDb.GetPasswordFromDb("PCB0001", out string password));
            Assert.Equal("Lvl8Pwd0001", password);
        }

        [Fact]
        public void RequestPwdFileFromDbFetchesTheContainer()
        {
            Assert.True(MeterPwdHandlerDb.RequestPwdFileFromDb("PCB0001", out MeterPwdDb container));
            Assert.Equal("PF-0001", container.PasswordFileIdent);
            Assert.Equal("KS-01", container.KeySetId);
            Assert.Equal(MeterPwdDb.PwdLevels, container.ListOfHashes.Count);
            // The data file must give PCB0001 one hash per level, each HashedPwdLength long.
            Assert.All(container.ListOfHashes, hash => Assert.Equal(MeterPwdDb.HashedPwdLength, hash.Length));
        }

        [Fact]
        public void SetPwdFromSkeletonToLvl8inDdStoresTheLastPasswordWhole()
        {
            var container = new MeterPwdDb();
            container.ListOfPasswords.Add(Encoding.UTF8.GetBytes("first"));
            // '&', '+' and the space carry meaning in a query string, so an exact read-back shows
            // the password arrives whole.
            container.ListOfPasswords.Add(Encoding.UTF8.GetBytes("a&b+c d"));

            Assert.True(MeterPwdHandlerDb.SetPwdFromSkeletonToLvl8inDd("PCB0002", container));
            Assert.True(MeterPwdHandlerDb.GetPasswordFromDb("PCB0002", out string password));
            Assert.Equal("a&b+c d", password);
        }

        [Fact]
        public void EmptyPcbIdGivesFalseAndEmptyPassword()
        {
            Assert.False(MeterPwdHandlerDb.GetPasswordFromDb("", out string password));
            Assert.Equal("", password);
        }

        [Fact]
        public void UnknownPcbIdGivesFalseOnEachCall()
        {
            var container = new MeterPwdDb();
            container.ListOfPasswords.Add(Encoding.UTF8.GetBytes("pwd"));

            Assert.False(MeterPwdHandlerDb.GetPasswordFromDb("NOSUCHPCB", out string password));
            Assert.Equal("", password);
            Assert.False(MeterPwdHandlerDb.SetPwdFromSkeletonToLvl8inDd("NOSUCHPCB", container));
            Assert.False(MeterPwdHandlerDb.RequestPwdFileFromDb("NOSUCHPCB", out MeterPwdDb fetched));
            // On failure the out container is expected to be an empty object, not null.
            Assert.NotNull(fetched);
            Assert.Empty(fetched.ListOfHashes);
            Assert.Null(fetched.PasswordFileIdent);
        }

        [Fact]
        public void EmptyListOfPasswordsGivesFalse()
        {
            // PCB0002 exists, so the false result here comes only from the empty password list.
            Assert.False(MeterPwdHandlerDb.SetPwdFromSkeletonToLvl8inDd("PCB0002", new MeterPwdDb()));
        }
    }
}
