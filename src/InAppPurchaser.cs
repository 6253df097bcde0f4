/*
 * Sells coins through the native billing plugin. At start it requests the configured product list
 * and retries every ten seconds while the request reports an error. Another script sets
 * VariableManager.CoinBuyStartState, and FixedUpdate polls and clears it, then either buys the
 * first configured product or shows a load-failure message. A verified purchase adds coins, saves
 * them and hides the popup; any other outcome shows the cancel text with an OK button.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using VoxelBusters.NativePlugins;

/*
 * InAppPurchaser.cs : 유료 결재 관련 처리 스크립트
 */

public class InAppPurchaser : MonoBehaviour
{
    public Canvas InAppStatePopupCanvas;
    public GameObject OKButton;
    public GameObject BaseText;
    public GameObject CancelText;
    public GameObject LoadFailText;

    // 웹스토어에 상품정보 불러오기 실패
    bool errorCheck = false;

    void Start()
    {
        RequestBillingProducts();
        Billing.DidFinishProductPurchaseEvent += new Billing.BuyProductCompletion(OnDidFinishTransaction);
        StartCoroutine("ProductsListCheckStart");
    }

    void FixedUpdate()
    {
        // 코인 구매 Start
        if (VariableManager.CoinBuyStartState)
        {
            // Clearing the flag first gives one purchase attempt each time the flag is set, not
            // one per physics step.
            VariableManager.CoinBuyStartState = false;
            if (!errorCheck)
            {
                BuyStart();
                InAppStatePopupCanvas.enabled = true;
                OKButton.SetActive(false);
                BaseText.SetActive(true);
                CancelText.SetActive(false);
                LoadFailText.SetActive(false);
                BaseText.GetComponent<Text>().text = GameStringManager.staticInAppPurchaserBaseText;
            }
            else
            {
                // When the product list failed to load, no purchase is made and the OK button is
                // shown so the message can be dismissed.
                InAppStatePopupCanvas.enabled = true;
                OKButton.SetActive(true);
                BaseText.SetActive(false);
                CancelText.SetActive(false);
                LoadFailText.SetActive(true);
                LoadFailText.GetComponent<Text>().text = GameStringManager.staticInAppPurchaserLoadFailText;
            }
        }
    }


    IEnumerator ProductsListCheckStart()
    {
        ProductsListCheck();

        // 10초 후에도 상품이 불러와지지 않았으면 상품 목록을 다시 요청
        yield return new WaitForSeconds(10.0f);

        // Each round that still sees an error starts a fresh coroutine, so retries repeat every
        // ten seconds until a response without an error clears errorCheck.
        if (errorCheck)
        {
            RequestBillingProducts();
            StartCoroutine("ProductsListCheckStart");
        }
    }

    #region In App Purchaser
    public void BuyStart()
    {
        BuyItem(VoxelBusters.NativePlugins.NPSettings.Billing.Products[0]);
    }
    /// 상품 목록 불러오기
    public void RequestBillingProducts()
    {
        NPBinding.Billing.RequestForBillingProducts(NPSettings.Billing.Products);
    }

    // 상품 목록 성패 체크
    void ProductsListCheck()
    {
        // Each retry runs this again; removing first keeps a single subscription.
        Billing.DidFinishRequestForBillingProductsEvent -= OnDidFinishProductsRequest;
        Billing.DidFinishRequestForBillingProductsEvent += OnDidFinishProductsRequest;
    }

    void OnDisable()
    {
        // Removes both handlers so the static billing events stop calling into this component once
        // it is disabled.
        Billing.DidFinishRequestForBillingProductsEvent -= OnDidFinishProductsRequest;
        Billing.DidFinishProductPurchaseEvent -= OnDidFinishTransaction;
    }

    private void OnDidFinishProductsRequest(BillingProduct[] _regProductsList, string _error)
    {
        if (_error != null)
        {
            errorCheck = true;
        }
        else
        {
            errorCheck = false;
        }
    }

    /// 상품 구매
    public void BuyItem(BillingProduct _product)
    {
        // The specified product has already been purchased and non-consumable
        if (NPBinding.Billing.IsProductPurchased(_product.ProductIdentifier))
        {
            // An already purchased product is skipped without calling BuyProduct.
            return;
        }

        NPBinding.Billing.BuyProduct(_product);
    }
    // 상품결제 성공 or 실패
    private void OnDidFinishTransaction(BillingTransaction _transaction)
    {
        // Success needs a non-null transaction that is both verified and purchased; anything else,
        // including null, takes the cancel branch.
        if (_transaction != null && _transaction.VerificationState == eBillingTransactionVerificationState.SUCCESS && _transaction.TransactionState == eBillingTransactionState.PURCHASED)
        {
            InAppStatePopupCanvas.enabled = false;

            // The reward scales with baseValue: a baseValue of 3 adds 3000 coins.
            VariableManager.coinValue += VariableManager.baseValue * 1000;
            // The new total is copied into the first user record before saving, so the stored data
            // matches the in-memory count.
            GameManager.userBaseData[0].userCoin = VariableManager.coinValue;
            GameManager.SaveUserBaseData();

            UIManager.CoinTextChange();
            UIManager.PurchaseCoinFinishPopup(GameManager.staticCoinImageSprite);

            // 구글 클라우드에 데이터 쓰기
            GooglePlayGamesManager.AutomaticUserDataCloudSave();
        }
        else
        {
            OKButton.SetActive(true);
            BaseText.SetActive(false);
            CancelText.SetActive(true);
            LoadFailText.SetActive(false);
            CancelText.GetComponent<Text>().text = GameStringManager.staticInAppPurchaserCancelText;
        }
    }
    #endregion

    public void InAppStatePopupOKButton()
    {
        InAppStatePopupCanvas.enabled = false;
    }
}
