/*
 * Android purchase adapter whose only override, IsSupportPurchase, returns true whatever language
 * I18Mgr currently reports.
 */
using UnityEngine;

namespace Ixberex {
    /// <summary>
    /// 安卓内购适配器
    /// </summary>

    public class PurchaseAdapterAndroid: PurchaseAdapter {

        public override bool IsSupportPurchase {
            get {
                if (TSingleton<I18Mgr>.S.language == SystemLanguage.ChineseSimplified)
                    return true;
                else
                    return true;
            }
        }

    }
}
