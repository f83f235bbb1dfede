using Ixberex;
using UnityEngine;

namespace SydaTia.Game
{
    /// <summary>
    /// The game's purchases: starts PurchaseMgr with the platform's adapter and grants what a paid
    /// purchase buys, a package's items (its TDPurchase id is the package id) or the product's
    /// diamonds (TDPurchase.itemNum).
    /// </summary>
    public class PurchaseModule : TSingleton<PurchaseModule>
    {
        public void Init()
        {
            PurchaseAdapter adapter;
            if (Application.platform == RuntimePlatform.IPhonePlayer)
            {
                adapter = new PurchaseAdapterIOS();
            }
            else
            {
                adapter = new PurchaseAdapterAndroid();
            }
            TSingleton<PurchaseMgr>.S.InitPurchase(adapter);
            TSingleton<EventSystem>.S.Register(SDKEventID.OnPurchaseSuccess, OnPurchaseSuccess);
        }

        private void OnPurchaseSuccess(int key, params object[] param)
        {
            TDPurchase data = (TDPurchase)param[0];
            TDPackageItemConfig package = TDPackageItemConfigTable.dataList.Find(config => config.packageID == data.id);
            if (package != null)
            {
                package.OnPurchaseSuccess();
            }
            else
            {
                TSingleton<GameDataMgr>.S.GetPlayerInfoData().AddDiamondNum(data.itemNum);
            }
        }
    }
}
