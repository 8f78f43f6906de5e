/*
 * Runs the in-app store popup on Android billing: it checks connectivity, connects to billing,
 * fills price labels, buys products on touch and credits the results to PlayerPrefs. FetchProducts
 * starts the chain. GoForProductsLoad registers products and handlers, OnBillingConnected requests
 * product details, and OnRetrieveProductsFinised fills prices, reapplies owned permanent items and
 * consumes leftover cash purchases. The isbtnpressed flag blocks further touches from a purchase
 * tap until a purchase result or a failed billing setup clears it. Popups show and hide by iTween
 * scaling, and completion callbacks name methods on this object.
 */
using UnityEngine;
using System.Collections;

public class Store : MonoBehaviour {
	public ObserverCollider[]	allColliders;
	public GameObject popupStore;
	public GameObject popupStoreMessage;
	public GameObject btnStoreMessageDone;
	public TextMesh tmStoreMsg;
	public AudioSource auButton;
	/// <summary>
	/// popupOpenTime drives the one-argument openPopup and closPopup, and every other popup tween
	/// uses popupCloseTime; both are 0.15 seconds.
	/// </summary>
	private float  popupCloseTime = .15f;
	private float  popupOpenTime = .15f;
	private MainMenuUI objMenu;
	/// <summary>
	/// Set when a store product is tapped and cleared by OnProductPurchased or a failed billing
	/// setup; while set, touches are ignored.
	/// </summary>
	private bool isbtnpressed=false;
	private string strGOName = string.Empty;
	/// <summary>
	/// Cash credited per consumable, in the same order as the first six productIdentifiers.
	/// </summary>
	private int purchaseCash1=1100;
	private int purchaseCash2=5600;
	private int purchaseCash3=13000;
	private int purchaseCash4=26000;
	private int purchaseCash5=53000;
	private int purchaseCash6=155000;
	public string[] strButtonName;
	/// <summary>
	/// Indices 0 to 5 are the cash packs matched to purchaseCash1 to purchaseCash6, and 6 and 7 are
	/// the permanent unlimited-ammo and remove-ads items, which are checked by index elsewhere.
	/// </summary>
	private string[] productIdentifiers = {"com.crazytank.cash1100","com.crazytank.cash5600","com.crazytank.cash13000","com.crazytank.cash26000","com.crazytank.cash53000","com.crazytank.cash155000","com.crazytank.unlimitedammos","com.crazytank.removeads"};
    private static string base64PublicKey = "YOUR_BASE64_PUBLIC_KEY";
	
	void Awake(){
		objMenu = GameObject.Find("scriptObject").GetComponent<MainMenuUI>();
	}
	
	void Start(){
		
		foreach (ObserverCollider oc in allColliders){
			oc.TouchDown += new ObserverColliderTouchEventHandler(processButtonsDown);
			oc.TouchUp += new ObserverColliderTouchEventHandler(processButtonsUp);
		}
	}
	
	public void FetchProducts(){
		
		// The store popup shrinks and the menu's store colliders are disabled before a message
		// shows, so no store button can be pressed while loading.
		closPopup(popupStore);
		objMenu.EnableAllCollider(false,objMenu.storeColliders);
		if(CommonFunctions.CheckInternetConnection()){
			
			Debug.Log("80808080 -> " +objMenu.blnInAppPopup);
			
			openPopup(popupStoreMessage);
			btnStoreMessageDone.SetActive(false);
			tmStoreMsg.text = "Please Wait...\n\n Communicate with store";
			
			GoForProductsLoad();
			
		}else{
			
			openPopup(popupStoreMessage);
			btnStoreMessageDone.SetActive(false);
			// Offline, the message has no Done button, and only this branch clears blnInAppPopup.
			tmStoreMsg.text = "Internet connection\nis not available.\nTry later!";
			objMenu.blnInAppPopup = false;		
			
		}
		
		// Every fetch puts the credit amounts back to their starting values.
		purchaseCash1=1100;
	    purchaseCash2=5600;
		purchaseCash3=13000;
		purchaseCash4=26000;
		purchaseCash5=53000;
		purchaseCash6=155000;
		
	}
	
    void GoForProductsLoad(){
		
		// Adding in app product ids
		for(int i=0; i<productIdentifiers.Length; i++){
			// All eight identifiers, consumable or not, are registered before the store loads, so
			// the later detail request covers each of them.
			AndroidInAppPurchaseManager.Client.AddProduct(productIdentifiers[i]);
		}
		
        // Adding callback
        AndroidInAppPurchaseManager.ActionProductPurchased -= OnProductPurchased;
        AndroidInAppPurchaseManager.ActionProductPurchased += OnProductPurchased;
        AndroidInAppPurchaseManager.ActionProductConsumed -= OnProductConsumed;
        AndroidInAppPurchaseManager.ActionProductConsumed += OnProductConsumed;
        AndroidInAppPurchaseManager.ActionBillingSetupFinished -= OnBillingConnected;
        AndroidInAppPurchaseManager.ActionBillingSetupFinished += OnBillingConnected;
		
        // Starting with public key for signature check
        AndroidInAppPurchaseManager.Instance.LoadStore(base64PublicKey);
        
    }
	
	public void processButtonsDown(ObserverTouch source){
		
		// While a purchase is pending, a press neither plays a sound nor acts.
		if(isbtnpressed){ return;  }
		
		auButton.Play();
		
	}
	
	
	public void processButtonsUp(ObserverTouch source){
		
		if(isbtnpressed){ return;  }
		
		string strBtnClicked = source.TouchCollider.name;
		
		
		if(source.TouchCollider.tag == "tagstore"){
			
			strGOName = strBtnClicked;
			// Store button names carry the product suffix after the first dot; btn.cash1100 gives
			// cash1100, which is appended to the product prefix. A name without a dot makes
			// strTemp[1] throw.
			string[] strTemp = strBtnClicked.Split('.');
			Debug.Log("Purcshe produst: ->  " +strTemp[1]);
			PurchaseProduct("com.crazytank."+strTemp[1]);
			isbtnpressed = true;
			
		}else if(strBtnClicked == "btnstoremsgdone"){
			
			objMenu.EnableAllCollider(true,objMenu.storeColliders);
			// The message popup shrinks and then iTween calls openPopup with popupStore as its
			// parameter, so the store reappears only after the close tween ends.
			showHidePopup(popupStoreMessage,"openPopup",popupStore);
			objMenu.blnInAppPopup = false;
			
		}
		
	}
	
	void doAnim(GameObject obj){
		obj.SetActive(false);
	}
	
	void PurchaseProduct(string product){
		closPopup(popupStore);
		btnStoreMessageDone.SetActive(false);
		tmStoreMsg.text = "Please wait...\nIn the process of \npurchase product";
		showHidePopup(popupStore,"openPopup",popupStoreMessage);
		// GoForPurchase waits 0.5 seconds before calling Purchase, longer than the 0.15-second
		// popup swap.
		StartCoroutine(GoForPurchase(product));
		Debug.Log("going to purchase: "+product);
	}
	
	IEnumerator GoForPurchase(string product){
		yield return new WaitForSeconds(.5f);
		AndroidInAppPurchaseManager.Instance.Purchase(product);
	}
	
	// Update is called once per frame
	void Update(){
		
	}
	
	
	
	
	// Product responder
    void OnRetrieveProductsFinised(BillingResult result) {
        
        // Removing Listener
        AndroidInAppPurchaseManager.ActionRetrieveProducsFinished -= OnRetrieveProductsFinised;
		
		
        // Each successful billing setup subscribes this handler again after it requests details,
        // and the handler removes itself on entry, so each request is answered once.
        if (result.isSuccess) {
            Debug.Log("Loaded products names");
			
            //Purchases
            if(AndroidInAppPurchaseManager.Client.Inventory.Products.Count > 0){
				
				closPopup(popupStoreMessage);
				// When this open tween completes, ActiveButtons clears blnInAppPopup and enables
				// the store colliders again.
				openPopup(popupStore,"ActiveButtons");
				
                foreach(GoogleProductTemplate aProduct in AndroidInAppPurchaseManager.Client.Inventory.Products){
					
					// The path uses the SKU after its 14-character prefix; a suffix cash1100 looks
					// up cash1100/btn.cash1100/lbl_price, and products with no such object are
					// skipped.
					GameObject aProductGo = GameObject.Find(aProduct.SKU.Substring(14)+"/btn."+aProduct.SKU.Substring(14)+"/lbl_price");
					if(aProductGo != null){
						TextMesh strBtnText = aProductGo.GetComponent<TextMesh>();
						strBtnText.text = aProduct.Price.ToString()+" "+aProduct.PriceCurrencyCode.ToString();
						
					}
					
				}
				
				//for unlimited ammos
				if(AndroidInAppPurchaseManager.Client.Inventory.IsProductPurchased(productIdentifiers[6])){
					// Owned permanent items are reapplied on each load, which sets their flags
					// again and hides their buttons.
					Debug.Log(productIdentifiers[6] + " -> " );

					AddPurchasedProdcut(productIdentifiers[6]);
					
				}
				
				//for removead
				if(AndroidInAppPurchaseManager.Client.Inventory.IsProductPurchased(productIdentifiers[7])){
					Debug.Log(productIdentifiers[7] + " -> " );

					AddPurchasedProdcut(productIdentifiers[7]);
					
				}
				
            }else{
				
				// Billing connected but listed no products; showing the Done button lets the
				// player leave the message.
				btnStoreMessageDone.SetActive(true);
				tmStoreMsg.text = "CART IS NOT AVAILABLE\nTRY AFTER SOME TIME";
				
			}
			
			
            // We have purchased items so we get their info
            if (AndroidInAppPurchaseManager.Client.Inventory.Purchases.Count > 0) {
				
				Debug.Log("Count: " + AndroidInAppPurchaseManager.Client.Inventory.Purchases.Count);
				
                foreach (GooglePurchaseTemplate aPurchase in AndroidInAppPurchaseManager.Client.Inventory.Purchases) {
					
					
					// Cash packs still in PURCHASED state are consumed here without crediting
					// cash, because OnProductConsumed hands off to an empty handler.
					if(aPurchase.SKU == productIdentifiers[0] || aPurchase.SKU == productIdentifiers[1] || aPurchase.SKU == productIdentifiers[2] || aPurchase.SKU == productIdentifiers[3] || aPurchase.SKU == productIdentifiers[4] || aPurchase.SKU == productIdentifiers[5] ){
							if(aPurchase.State == GooglePurchaseTemplate.PurchaseState.PURCHASED){
								AndroidInAppPurchaseManager.Client.Consume(aPurchase.SKU);
							}
					}
				}
            }
			
        }else{
			
			btnStoreMessageDone.SetActive(true);
			tmStoreMsg.text = "CART IS NOT AVAILABLE\nTRY AFTER SOME TIME";
		}
		
        Debug.Log("Connection Responce: " + result.response + " " + result.message);
    }
	
    void OnProcessingPurchasedProduct(GooglePurchaseTemplate purchase) {
		btnStoreMessageDone.SetActive(true);
		tmStoreMsg.text = "Congratulations!\nproduct has been\npurchased successfully";
		// Cash packs are consumed and credited at once; any other SKU is treated as a permanent
		// item.
		if(purchase.SKU==productIdentifiers[0] || purchase.SKU==productIdentifiers[1] || purchase.SKU==productIdentifiers[2] || purchase.SKU==productIdentifiers[3] || purchase.SKU==productIdentifiers[4] || purchase.SKU==productIdentifiers[5] ){
			AndroidInAppPurchaseManager.Client.Consume(purchase.SKU);
			AddPurchasedConsumeProduct(purchase.SKU);
		}else{
			AddPurchasedProdcut(purchase.SKU);
		}
    }
	
    void OnProcessingConsumeProduct(GooglePurchaseTemplate purchase) {
    }
	
    // Product online store responders
    // Money was payed and process started
    void OnProductPurchased(BillingResult result) {
        // Cleared before the success check, so a failed purchase also unlocks the buttons.
        isbtnpressed = false;
		if (result.isSuccess) {
            OnProcessingPurchasedProduct(result.purchase);
		} else {			
			btnStoreMessageDone.SetActive(true);
			tmStoreMsg.text = "Oops!\n Purchase failed";
			
        }
        Debug.Log(" " + result.response + " " + result.message);
    }
	
	
    void OnProductConsumed(BillingResult result) {
        if (result.isSuccess) {
            OnProcessingConsumeProduct(result.purchase);
        } else {
        }
        Debug.Log("Cousume Responce: " + result.response + " " + result.message);
    }
	
    void OnBillingConnected(BillingResult result) {
        // Remove handler
        AndroidInAppPurchaseManager.ActionBillingSetupFinished -= OnBillingConnected;
		
        // On success the product-details handler is added only after the request call; on failure
        // the buttons unlock and the Done button appears.
        if (result.isSuccess) {
            
            // Retrieve details for products
            AndroidInAppPurchaseManager.Instance.RetrieveProducDetails();
			
            // Add handler
            AndroidInAppPurchaseManager.ActionRetrieveProducsFinished += OnRetrieveProductsFinised;
			
        } else {
			
			isbtnpressed = false;
			btnStoreMessageDone.SetActive(true);
			tmStoreMsg.text = "Oops!\n Purchase has been cancelled";
			
        }
        
    }

	void ActiveButtons(){
		
		objMenu.blnInAppPopup=false;
		objMenu.EnableAllCollider(true,objMenu.storeColliders);
	}
	
	void openPopup(GameObject gopopup){
		// Popups are shown by scaling to 1 in local space and hidden by scaling to 0, not by
		// deactivation.
		iTween.ScaleTo( gopopup,iTween.Hash("x",1.0,"y",1.0,"time",popupOpenTime,"easetype",iTween.EaseType.linear,"islocal",true));
	}
	
	void openPopup(GameObject gopopup, string funname){
		Debug.Log("90909090 -> " +objMenu.blnInAppPopup);
		// When the tween completes, iTween calls the method named by funname on this object.
		iTween.ScaleTo( gopopup,iTween.Hash("x",1.0,"y",1.0,"time",popupCloseTime,"easetype",iTween.EaseType.linear,"islocal",true,"oncomplete",funname,"oncompletetarget",this.gameObject));
	}
	
	void openPopup(GameObject gopopup, string funname, string agrstring){
		// Like the two-argument overload, but it passes agrstring to the completion method.
		iTween.ScaleTo( gopopup,iTween.Hash("x",1.0,"y",1.0,"time",popupCloseTime,"easetype",iTween.EaseType.linear,"islocal",true,"oncomplete",funname, "oncompleteparams", agrstring,"oncompletetarget",this.gameObject));
	}
	
	void closPopup(GameObject gopopup){
		iTween.ScaleTo( gopopup,iTween.Hash("x",0.0,"y",0.0,"time",popupOpenTime,"easetype",iTween.EaseType.linear,"islocal",true));
	}
	
	void closPopup(GameObject gopopup, string funname){
		iTween.ScaleTo( gopopup,iTween.Hash("x",0.0,"y",0.0,"time",popupCloseTime,"easetype",iTween.EaseType.linear,"islocal",true,"oncomplete",funname,"oncompletetarget",this.gameObject));
	}
	
	void showHidePopup(GameObject goclosepopup,string funname,GameObject goopenpopup){
		// Shrinks one popup, and on completion calls funname with goopenpopup, chaining a close
		// and then an open.
		iTween.ScaleTo(goclosepopup,iTween.Hash("x",0.0,"y",0.0,"time",popupCloseTime,"easetype",iTween.EaseType.linear,"islocal",true,"oncomplete",funname,"oncompleteparams",goopenpopup,"oncompletetarget",this.gameObject));
	}
	
	void animPunchScale(GameObject go,string fun,float scalevalue ){
		// An empty fun means no completion callback; ignoretimescale keeps the punch running while
		// time is scaled down or paused.
		if(fun!=string.Empty)
		{
			iTween.PunchScale(go,iTween.Hash("x",scalevalue,"y",scalevalue,"easetype",iTween.EaseType.easeOutBack,"time",.25f,"ignoretimescale",true,"oncomplete",fun,"oncompletetarget",this.gameObject));
		}
		else
		{
			iTween.PunchScale(go,iTween.Hash("x",scalevalue,"y",scalevalue,"easetype",iTween.EaseType.easeOutBack,"time",.25f,"ignoretimescale",true));
		}
			
		
	}
	
	void AddPurchasedProdcut(string strproductadd){
		Debug.Log("ADS. UnlmitedAmmos");
		// Permanent items are stored as the text yes under their own PlayerPrefs key; any other
		// SKU has no effect here.
		if(strproductadd == productIdentifiers[6]){
			
			PlayerPrefs.SetString ("unlimitedammos", "yes");
			objMenu.gobtnUnlimitedAmmos.SetActive(false);
			
		}else if(strproductadd == productIdentifiers[7]){
			
			PlayerPrefs.SetString ("removeads", "yes");
			objMenu.gobtnRemoveAds.SetActive(false);
			CommonFunctions.hideBannerAds();
			
		}
		
	}
	
	void AddPurchasedConsumeProduct(string strproductadd){
		if(strproductadd == productIdentifiers[0]){
			
			// GetInt returns 0 for a missing key, so a first 1100 pack gives 1100, and a stored
			// 500 plus pack 0 gives 1600.
			PlayerPrefs.SetInt ("totalcash", PlayerPrefs.GetInt("totalcash")+purchaseCash1);
			
		}else if(strproductadd == productIdentifiers[1]){
			
			PlayerPrefs.SetInt ("totalcash", PlayerPrefs.GetInt("totalcash")+purchaseCash2);
			
		}else if(strproductadd == productIdentifiers[2]){
			
			PlayerPrefs.SetInt ("totalcash", PlayerPrefs.GetInt("totalcash")+purchaseCash3);
			
		}else if(strproductadd == productIdentifiers[3]){
			
			PlayerPrefs.SetInt ("totalcash", PlayerPrefs.GetInt("totalcash")+purchaseCash4);
			
		}else if(strproductadd == productIdentifiers[4]){
			
			PlayerPrefs.SetInt ("totalcash", PlayerPrefs.GetInt("totalcash")+purchaseCash5);
			
		}else if(strproductadd == productIdentifiers[5]){
			
			PlayerPrefs.SetInt ("totalcash", PlayerPrefs.GetInt("totalcash")+purchaseCash6);
			
		}
		
		// The menu's cash label is refreshed from the stored total after every call, even when no
		// SKU matched.
		objMenu.tmTotalCashValue.text = PlayerPrefs.GetInt("totalcash").ToString();
		
	}
}
