using System;
using System.IO;
using System.Net;
using System.Net.Security;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;
using ZalreLia;
using ZalreLia.PushNotification;

public class StartTests : GameTest
{
    [Fact]
    public void SplashStartsTheSdk()
    {
        Engine.LoadScene("Splash");
        Engine.Run(6f);

        Assert.NotNull(ZalreLiaManager.Instance);
        Assert.Equal("game_id_android", PluginsManager.gameId);
        Assert.NotNull(ZalreLiaManager.Instance.GetComponent<RGPushNotification>());
        Assert.True(Logged("PELLERIA Event: Player_Data"));
    }

    [Fact]
    public void NewBuildVersionWipesTheSdkData()
    {
        Engine.LoadScene("Splash");
        string cdnFile = PluginsManager.GetZalreLiaDataFolderPath() + "/CDN_Files/file.txt";
        Directory.CreateDirectory(Path.GetDirectoryName(cdnFile));
        File.WriteAllText(cdnFile, "data");

        Engine.Reset();
        Engine.LoadScene("Splash");
        Assert.True(File.Exists(cdnFile));

        Engine.Reset();
        Application.version = "2.0";
        Engine.LoadScene("Splash");
        Assert.False(File.Exists(cdnFile));
        Assert.Equal("2.0", ZalreLia.Utilities.RGPlayerPref.GetString("rg_plugin_build_version", null));
    }

    [Fact]
    public void TruncatedPrefsFileStartsAfresh()
    {
        string prefs = ZalreLia.Utilities.RGUnityManager.GetZalreLiaDataFolderPath() + "/RGPlayerPref.json";
        Directory.CreateDirectory(Path.GetDirectoryName(prefs));
        File.WriteAllText(prefs, "{\"rg_plugin_build_version\":\"1.");

        Engine.LoadScene("Splash");
        Assert.Equal("1.0", ZalreLia.Utilities.RGPlayerPref.GetString("rg_plugin_build_version", null));
    }

    [Fact]
    public void SdkRefusesAnUntrustedCertificate()
    {
        Engine.LoadScene("Splash");
        using RSA key = RSA.Create(2048);
        X509Certificate2 cert = new CertificateRequest("CN=gamesbackend.example", key, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1)
            .CreateSelfSigned(DateTimeOffset.Now.AddDays(-1), DateTimeOffset.Now.AddDays(1));
        X509Chain chain = new X509Chain();
        chain.Build(cert);

        Assert.False(ServicePointManager.ServerCertificateValidationCallback(null, cert, chain, SslPolicyErrors.RemoteCertificateChainErrors));
    }
}
