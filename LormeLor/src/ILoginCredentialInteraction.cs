/*
 * Declares a continue method that takes auth and network setting objects, and a parameterless
 * cancel method.
 */
using obveRa;

namespace LormeLor
{
    public interface ILoginCredentialInteraction
    {
        void LoginContinue(CNewsTradeAuthInfoME ntauthinfo, CNewsTradeNetworkSettingInfoME ntnetworksettinginfo);
        void LoginCancel();
    }
}
