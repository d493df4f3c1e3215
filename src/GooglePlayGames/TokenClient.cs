/*
 * Synchronous string getters for email and tokens; the authorization code and ID token each need a
 * serverClientId.
 */
namespace GooglePlayGames
{
    internal interface TokenClient
    {
        string GetEmail();
        string GetAccessToken();
        string GetAuthorizationCode(string serverClientId);
        string GetIdToken(string serverClientId);
    }
}
