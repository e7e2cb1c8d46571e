/*
 * Keeps one persistent instance that starts purchases only for SKUs listed in mBillingSettings
 * and, on each Purchased event, adds that SKU's points to a total kept in PlayerPrefs.
 */
using System;
using UnityEngine;

public class BillingManager : MonoBehaviour
{
    /// <summary>
    /// Only the first Awake sets this, and later copies destroy themselves, so instance returns
    /// null until an Awake has run.
    /// </summary>
    private static BillingManager instance_ = null;
    [Serializable]
    public class BillingSetting
    {
        public string SKU; // 商品名
        public int GetPoint; // 購入したら加算するポイント数
    };
    public BillingSetting[] mBillingSettings;

    public string PointPrefsKey; // 所持ポイント保存用プレハブキー
    public int ShopPoint // 所持ポイント
    {
        // Every get and set goes to PlayerPrefs, defaulting to 0 when the key is absent, so the +=
        // in OnPurchased is a read followed by a write.
        get { return PlayerPrefs.GetInt(PointPrefsKey, 0); }
        set { PlayerPrefs.SetInt(PointPrefsKey, value); }
    }

    public string base64EncodedPublicKey;

    public static BillingManager instance
    {
        get
        {
            return instance_;
        }
    }

    void Awake()
    {
        if (null == instance)
        {
            instance_ = this;

            DontDestroyOnLoad(this.gameObject);
            // Only the surviving instance runs init and subscribes, so each Purchased event adds
            // points once.
            GameBillingManagerExample.init();
            GameBillingManagerExample.Purchased += OnPurchased;
        }
        else
        {
            Destroy(this.gameObject);
        }
    }

    // 購入された商品のポイントを加算
    void OnPurchased(string _sku)
    {
        // Only the first matching entry counts, and unknown SKUs add nothing; with GetPoint 100
        // and ShopPoint 250, the total becomes 350.
        for (int i = 0; i < mBillingSettings.Length; i++)
        {
            if (mBillingSettings[i].SKU == _sku)
            {
                ShopPoint += mBillingSettings[i].GetPoint;
                break;
            }
        }
    }

    public void ShowBillingWindow(string _sku)
    {
        // An SKU missing from mBillingSettings starts no purchase.
        for (int i = 0; i < mBillingSettings.Length; i++)
        {
            if (mBillingSettings[i].SKU == _sku)
            {
                GameBillingManagerExample.purchase(_sku);
                break;
            }
        }
    }
}
