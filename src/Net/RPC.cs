/*
 * Request codes numbered from 1001, one per remote call, from level through backstage.
 */
namespace Net
{
    public enum RPC
    {
        RPCLevel = 1001,
        RPCLogin = 1002,
        RPCUpScore = 1003,
        RPCRanking = 1004,
        RPCBackstage = 1005,
    }
}
