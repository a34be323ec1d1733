using System.Linq;
using System.Threading;
using UnityEngine;
using Xunit;

// The network: the game's CNetWorkManager, the frames, CProtoBufferDecode, and the game server and web stand-ins on the
// loopback ports that the code names.
public class NetworkTests
{
    [Fact]
    public void AMessageGoesToTheServerAndItsReplyComesBackDecoded()
    {
        var server = new GameServer.Server(GameServer.Server.DefaultPort, GameServer.Server.ShippedReplies);
        server.Start();
        try
        {
            var net = new CNetWorkManager { URL = "127.0.0.1", PORT = GameServer.Server.DefaultPort };
            pb_message.GetProxyMsg reply = null;
            net.RegistMessageEventHandle(ENetWorkCommand.EN_NW_PLAYER_GET_IP, command => reply = command.Object as pb_message.GetProxyMsg);
            net.ConnectNetWork();

            Assert.True(net.SendObject<object>(null, (int)ENetWorkCommand.EN_NW_PLAYER_GET_IP, -1));
            for (int i = 0; i < 200 && reply == null; i++) { Thread.Sleep(10); net.DoFixUpdate(); }
            net.Disconnect();

            Assert.Equal(0, reply.status);
            Assert.Equal(new[] { 1030 }, server.Received.Select(r => r.Id));
        }
        finally { server.Stop(); }
    }

    [Fact]
    public void WithoutAServerASendIsRefusedAtOnce()
    {
        var net = new CNetWorkManager { URL = "127.0.0.1", PORT = GameServer.Server.DefaultPort };
        net.ConnectNetWork();

        Assert.False(net.SendObject<object>(null, (int)ENetWorkCommand.EN_NW_PLAYER_GET_IP, -1));
    }

    [Fact]
    public void AtStartTheGameAsksTheProxyAndSendsItsInstallActivationAndLoginLogs()
    {
        using (var servers = new Game.Servers())
        {
            Game.Start();
            Game.StepUntil(() => Game.Find<CSystemLoginUIManager>() != null
                && new[] { 1041, 1042, 1043 }.All(id => servers.Server.Received.Any(r => r.Id == id)), 3000);

            Assert.Equal(1030, servers.Server.Connections[0].Received.First().Id);
            Assert.Empty(Engine.errors);
        }
    }
}
