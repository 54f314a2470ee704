using System;

public class ConfigConstant
{
    public static ConfigConstant Instance = new ConfigConstant();

    /// <summary>
    /// The game server's address: the GAME_SERVER_URL environment variable, else this machine.
    /// </summary>
    public string ServerUrl
    {
        get { return Environment.GetEnvironmentVariable("GAME_SERVER_URL") ?? "http://127.0.0.1:8080"; }
    }

    public string UserAgreement
    {
        get { return ServerUrl + "/page/userAgreement.html"; }
    }

    public string PrivacyPolicy
    {
        get { return ServerUrl + "/page/privacyPolicy.html"; }
    }
}
