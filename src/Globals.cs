/*
 * Keeps one persistent object that holds the player's league progress, settings and coin balance,
 * and wires the game to its ad, billing, analytics and offer-wall plugins. Awake enforces a single
 * instance, seeds default progress and overlays it from a binary save file, and Start then
 * initializes the plugins and queries owned purchases. Plugin callbacks change the shared fields
 * (coin count, purchase flag, ad timer flags), and Update polls those fields each frame to unlock
 * levels and run the interstitial cooldown. Save writes the same field sequence that Load reads,
 * so the two methods must change together.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Chartboost;

//--------------
public class Globals : MonoBehaviour
{
    public bool IsMainMenu = true;
    public int CurrentLiga = 1;
    public int CurreltLevel = 1;
    public bool  player_leftControl = true;
    public bool bCoinBuyed = false;
	public bool openingFullScreenAd = false;
	
	public bool IsBillingSupported = false;	
		
    /// <summary>
    /// Indexed [league, level], both zero-based; a value of 1 marks a level as playable, and
    /// UpdateFlags and EnableAllLevel only ever raise entries to 1.
    /// </summary>
    public int[,] gameLeague = new int[5,10];
    /// <summary>
    /// One slot per league; 3 means that league's asset bundle finished downloading, which
    /// loadWWWAssets checks before deciding whether a network connection is needed.
    /// </summary>
    public int[] loadedgameLeague = new int[5];
    /// <summary>
    /// Best star count (0 to 3) per [league, level]; SetStars only ever raises an entry, and
    /// UpdateFlags uses a nonzero entry to unlock the next level.
    /// </summary>
    public int[,] gameLeagueStar = new int[5,10];
    public int[,] gameLeagueStarPractice = new int[5,10];
    /// <summary>
    /// Saved and loaded with progress; Awake sets only the first league's entry to 1.
    /// </summary>
    public int[] LeagueLock = new int[5];
    /// <summary>
    /// Flattened star-time thresholds, 10 per league in order, read by GetSpeedStar as x, y and z
    /// for one, two and three stars.
    /// </summary>
    public Vector3[] gameLeagueSpeed = new Vector3[50];
	
	/// <summary>
	/// Local mirror of the Tapjoy point balance; AwardTapPoints and SpendTapPoints change it at
	/// once, and HandleGetTapPointsSucceeded reconciles it with the server value.
	/// </summary>
	public int userCoinNum = 0;
	
	/// <summary>
	/// Written first in the save file; Load ignores the whole file unless this exact string
	/// matches.
	/// </summary>
	public static string VersionString = "1.10";
	/// <summary>
	/// The surviving singleton; Awake destroys any later copy, and OnDisable compares against it
	/// before ending the analytics session.
	/// </summary>
	static Globals instance;
	
	public bool intersitialRequestSended = false;
	public string chartboostIntersitialName;
	
	/// <summary>
	/// Seconds elapsed in the ad cooldown; Update only advances it while bEnableTimer is set and no
	/// fallback is pending.
	/// </summary>
	public float chartboosTimer = 0.0f;
	public bool bEnableTimer = false;
    /// <summary>
    /// Set when an AdMob interstitial is unavailable; the next Update shows a Chartboost
    /// interstitial instead and clears it.
    /// </summary>
    public bool bCharboostFailed = false;

	//Settings
	public float SoundFxValue = 80.0f;	
	public float MusicValue = 80.0f;	
	public float accSenssitivity = 0.5f;		
	public bool player_EnableAccelerator = false;
	
	public bool bNextlevelreturn = false;
	public bool bNextLigaReturn = false;

	//Asset Downloads
    public string url = "https://downloads.example/bundles/allResources.unity3d";
	public bool bAssetsBeginLoading = false;
    public bool bAssetsLoaded = false;
	
	public bool bPracticeModeEnabled = false;
	public bool bAppCracked = false;
	
	public int version = 0;	
	private AssetBundle bundle;
	/// <summary>
	/// League number (1-based) whose bundle download is in progress, or -1 when none;
	/// OnApplicationPause uses it to restart an interrupted download.
	/// </summary>
	public int currloadingLiga = -1;
	string currentAssetsUrl;
	public string ActualLevelName;

	public string flurry_overall;
	public string flurry_parkPercent;
	public string flurry_collison;
	
	public string networkErrorString = "";
	public GameObject DownloadScreen;
	public GameObject MessagePanel;
	public MessageBoxHelper msgHelper;
	UILabel alsoFelirat;
	
	float DownloadPercent = 0.0f;
	
	public bool bMessagePanelOpened = false;
	public AudioSource bgEffect;
	float admobTimer = 0.0f;
	
	public bool bIphone5 = false;
	public bool bNormal = false;
	public bool b16per10 = false;
		
	/// <summary>
	/// Reads fields in exactly the order Save writes them: version string, two ints, a bool, two
	/// floats, a bool, 50 level flags, 50 star counts, five lock/loaded pairs, then an optional
	/// coin block. On a version mismatch nothing is read and the defaults from Awake stay. A
	/// missing file triggers Save so the defaults are written out. Any read error, such as a
	/// truncated file, is only logged, leaving whatever fields were already assigned.
	/// </summary>
	void Load()
	{
		try
		{
			FileInfo fileInfo = GetPlayerDataFileInfo();

			if (fileInfo.Exists)
			{
				using (BinaryReader reader = new BinaryReader(fileInfo.OpenRead()))
				{
					string versionString = reader.ReadString();
					if (versionString == VersionString)
					{
 					    CurrentLiga = reader.ReadInt32();
						int val = reader.ReadInt32();
						player_EnableAccelerator = reader.ReadBoolean();
						SoundFxValue = reader.ReadSingle();
						MusicValue = reader.ReadSingle();
						player_leftControl = reader.ReadBoolean();
						if(player_leftControl == false)
						{
							player_leftControl = false;
						}
						else
						{
							player_leftControl = true;
						}
						
					    for (int k = 0; k < 5; k++)
					    {
					        for (int i = 0; i < 10; i++)
							{
					            gameLeague[k, i] = reader.ReadInt32();
							}
					    }
						

					    for (int k = 0; k < 5; k++)
					    {
					        for (int i = 0; i < 10; i++)
					        {
					            gameLeagueStar[k, i] = reader.ReadInt32();
				            }
				        }
								
						for (int i = 0; i < 5; i++)
				        {
				            LeagueLock[i] = reader.ReadInt32();
				            loadedgameLeague[i] = reader.ReadInt32();
				        }
												
						// The coin block is only present when this marker string follows; older
						// files without it reset the purchase flag and coin count to zero.
						string strVal = reader.ReadString();
						if(strVal == "version 1.2")
						{
							bCoinBuyed = reader.ReadBoolean();
							userCoinNum = reader.ReadInt32();
							if(player_leftControl == false)
							{
								player_leftControl = false;
							}
							else
							{
								player_leftControl = true;
							}
						}
						else
						{
							bCoinBuyed = false;
							userCoinNum = 0;
						}
					}	
					reader.Close();
				}
			}
			else
			{
				Save();
			}
		}
		catch (Exception ex)
		{
			Debug.LogWarning("Load Error:" + ex.Message);
		}
	}

	/// <summary>
	/// Serializes progress, settings and the coin block in the order Load expects; exceptions are
	/// logged and not rethrown, so callers cannot tell whether the write succeeded.
	/// </summary>
	public void Save()
	{
		try
		{
			FileInfo fileInfo = GetPlayerDataFileInfo();
			
			// OpenWrite does not truncate an existing file, so deleting first keeps a shorter new
			// save from leaving stale trailing bytes that Load would misread.
			if (fileInfo.Exists)
			{
				fileInfo.Delete();
			}
			
			using (BinaryWriter writer = new BinaryWriter(fileInfo.OpenWrite()))
			{
				writer.Write(VersionString);
                writer.Write(CurrentLiga);
				writer.Write(CurreltLevel);
				writer.Write(player_EnableAccelerator);
								
				writer.Write(SoundFxValue);
				writer.Write(MusicValue);
				writer.Write(player_leftControl);
					
				for (int k = 0; k < 5; k++)
			    {
			      for (int i = 0; i < 10; i++)
				  {
                     writer.Write(gameLeague[k,i]);
			      }
			    }
				
				for (int k = 0; k < 5; k++)
			    {
					for (int i = 0; i < 10; i++)
		    	  {
                     writer.Write(gameLeagueStar[k,i]);
			      }
			    }
				
				for (int k = 0; k < 5; k++)
			    {
                    writer.Write(LeagueLock[k]);
                    writer.Write(loadedgameLeague[k]);
			    }
				
				// This marker must match the string Load compares against, or the purchase flag
				// and coins are dropped on the next load.
				writer.Write("version 1.2");
				writer.Write(bCoinBuyed);
				writer.Write(userCoinNum);
				writer.Flush();
					
			    writer.Close();
            }
        }
        catch (Exception ex)
        {
            Debug.LogWarning("Save Error:" + ex.Message);
        }
    }
	
	/// <summary>
	/// Builds the save path under Unity's persistent data folder, which survives app updates; the
	/// file need not exist.
	/// </summary>
	private static FileInfo GetPlayerDataFileInfo()
	{
		string filePath = Application.persistentDataPath + @"/TruckSimNP.dat";

        Debug.Log(filePath);

		return new FileInfo(filePath);
	}


	/// <summary>
	/// Subscribes every ad, billing and offer-wall callback; each += here has a matching -= in
	/// OnDisable, and both lists must stay in step or handlers fire on a destroyed object.
	/// </summary>
	void OnEnable()
	{

        // Listen to all impression-related events
        AdMobAndroidManager.dismissingScreenEvent += dismissingScreenEvent;
        AdMobAndroidManager.failedToReceiveAdEvent += failedToReceiveAdEvent;
        AdMobAndroidManager.leavingApplicationEvent += leavingApplicationEvent;
        AdMobAndroidManager.presentingScreenEvent += presentingScreenEvent;
        AdMobAndroidManager.receivedAdEvent += receivedAdEvent;

        // Listen to interstitial-related events
        AdMobAndroidManager.interstitialDismissingScreenEvent += interstitialDismissingScreenEvent;
        AdMobAndroidManager.interstitialFailedToReceiveAdEvent += interstitialFailedToReceiveAdEvent;
        AdMobAndroidManager.interstitialLeavingApplicationEvent += interstitialLeavingApplicationEvent;
        AdMobAndroidManager.interstitialPresentingScreenEvent += interstitialPresentingScreenEvent;
        AdMobAndroidManager.interstitialReceivedAdEvent += interstitialReceivedAdEvent;
		
		Chartboost.CBManager.didFailToLoadInterstitialEvent += ChartboostdidFailToLoadInterstitialEvent;
        Chartboost.CBManager.didDismissInterstitialEvent += ChartboostdidDismissInterstitialEvent;
		Chartboost.CBManager.didCloseInterstitialEvent += ChartboostdidCloseInterstitialEvent;
        Chartboost.CBManager.didClickInterstitialEvent += ChartboostdidClickInterstitialEvent;
        Chartboost.CBManager.didCacheInterstitialEvent += ChartboostdidCacheInterstitialEvent;
        Chartboost.CBManager.didShowInterstitialEvent += ChartboostdidShowInterstitialEvent;
			
	  	Chartboost.CBManager.didFailToLoadMoreAppsEvent += ChartboostdidFailToLoadMoreAppsEvent;
		Chartboost.CBManager.didDismissMoreAppsEvent += ChartboostdidDismissMoreAppsEvent;
	    Chartboost.CBManager.didCloseMoreAppsEvent += ChartboostdidCloseMoreAppsEvent;
	    Chartboost.CBManager.didClickMoreAppsEvent += ChartboostdidClickMoreAppsEvent;
	    Chartboost.CBManager.didCacheMoreAppsEvent += ChartboostdidCacheMoreAppsEvent;
	    Chartboost.CBManager.didShowMoreAppsEvent += ChartboostdidShowMoreAppsEvent;
		
		//GoogleIAB Event
		GoogleIABManager.billingSupportedEvent += billingSupportedEvent;
		GoogleIABManager.billingNotSupportedEvent += billingNotSupportedEvent;
		GoogleIABManager.queryInventorySucceededEvent += queryInventorySucceededEvent;
		GoogleIABManager.queryInventoryFailedEvent += queryInventoryFailedEvent;
		GoogleIABManager.purchaseCompleteAwaitingVerificationEvent += purchaseCompleteAwaitingVerificationEvent;
		GoogleIABManager.purchaseSucceededEvent += purchaseSucceededEvent;
		GoogleIABManager.purchaseFailedEvent += purchaseFailedEvent;
		GoogleIABManager.consumePurchaseSucceededEvent += consumePurchaseSucceededEvent;
		GoogleIABManager.consumePurchaseFailedEvent += consumePurchaseFailedEvent;
		
		//Tjoy Events
        Debug.Log("C#: Awaking and adding Tapjoy Events");
		TapjoyPlugin.connectCallSucceeded += HandleTapjoyConnectSuccess;
		TapjoyPlugin.connectCallFailed += HandleTapjoyConnectFailed;
		TapjoyPlugin.getTapPointsSucceeded += HandleGetTapPointsSucceeded;
		TapjoyPlugin.getTapPointsFailed += HandleGetTapPointsFailed;
		TapjoyPlugin.spendTapPointsSucceeded += HandleSpendTapPointsSucceeded;
		TapjoyPlugin.spendTapPointsFailed += HandleSpendTapPointsFailed;
		TapjoyPlugin.awardTapPointsSucceeded += HandleAwardTapPointsSucceeded;
		TapjoyPlugin.awardTapPointsFailed += HandleAwardTapPointsFailed;
		TapjoyPlugin.tapPointsEarned += HandleTapPointsEarned;
		TapjoyPlugin.getFullScreenAdSucceeded += HandleGetFullScreenAdSucceeded;
		TapjoyPlugin.getFullScreenAdFailed += HandleGetFullScreenAdFailed;
		TapjoyPlugin.getDisplayAdSucceeded += HandleGetDisplayAdSucceeded;
		TapjoyPlugin.getDisplayAdFailed += HandleGetDisplayAdFailed;
		TapjoyPlugin.videoAdStarted += HandleVideoAdStarted;
		TapjoyPlugin.videoAdFailed += HandleVideoAdFailed;
		TapjoyPlugin.videoAdCompleted += HandleVideoAdCompleted;
		TapjoyPlugin.viewOpened += HandleViewOpened;
		TapjoyPlugin.viewClosed += HandleViewClosed;
		TapjoyPlugin.showOffersFailed += HandleShowOffersFailed;
	}
	
	/// <summary>
	/// A null dictionary logs the event without parameters; otherwise the pairs are sent as event
	/// parameters.
	/// </summary>
	public void SendFlurryEvent(string eventName, Dictionary<string, string> dict)
	{
        if (dict != null)
        {
            FlurryAndroid.logEvent(eventName, dict);
        }
        else
        {
            FlurryAndroid.logEvent(eventName, false);
        }
	}
	
	/// <summary>
	/// Unity defers Destroy, so a duplicate removed in Awake still runs OnEnable and OnDisable; the
	/// instance check below keeps that duplicate from ending the live analytics session.
	/// </summary>
	void OnDisable()
	{
        // Remove all impression-related listeners
        AdMobAndroidManager.dismissingScreenEvent -= dismissingScreenEvent;
        AdMobAndroidManager.failedToReceiveAdEvent -= failedToReceiveAdEvent;
        AdMobAndroidManager.leavingApplicationEvent -= leavingApplicationEvent;
        AdMobAndroidManager.presentingScreenEvent -= presentingScreenEvent;
        AdMobAndroidManager.receivedAdEvent -= receivedAdEvent;

        // Remove all interstitial-related listeners
        AdMobAndroidManager.interstitialDismissingScreenEvent -= interstitialDismissingScreenEvent;
        AdMobAndroidManager.interstitialFailedToReceiveAdEvent -= interstitialFailedToReceiveAdEvent;
        AdMobAndroidManager.interstitialLeavingApplicationEvent -= interstitialLeavingApplicationEvent;
        AdMobAndroidManager.interstitialPresentingScreenEvent -= interstitialPresentingScreenEvent;
        AdMobAndroidManager.interstitialReceivedAdEvent -= interstitialReceivedAdEvent;
		
		Chartboost.CBManager.didFailToLoadInterstitialEvent -= ChartboostdidFailToLoadInterstitialEvent;
        Chartboost.CBManager.didDismissInterstitialEvent -= ChartboostdidDismissInterstitialEvent;
		Chartboost.CBManager.didCloseInterstitialEvent -= ChartboostdidCloseInterstitialEvent;
        Chartboost.CBManager.didClickInterstitialEvent -= ChartboostdidClickInterstitialEvent;
        Chartboost.CBManager.didCacheInterstitialEvent -= ChartboostdidCacheInterstitialEvent;
        Chartboost.CBManager.didShowInterstitialEvent -= ChartboostdidShowInterstitialEvent;
			
	  	Chartboost.CBManager.didFailToLoadMoreAppsEvent -= ChartboostdidFailToLoadMoreAppsEvent;
		Chartboost.CBManager.didDismissMoreAppsEvent -= ChartboostdidDismissMoreAppsEvent;
	    Chartboost.CBManager.didCloseMoreAppsEvent -= ChartboostdidCloseMoreAppsEvent;
	    Chartboost.CBManager.didClickMoreAppsEvent -= ChartboostdidClickMoreAppsEvent;
	    Chartboost.CBManager.didCacheMoreAppsEvent -= ChartboostdidCacheMoreAppsEvent;
	    Chartboost.CBManager.didShowMoreAppsEvent -= ChartboostdidShowMoreAppsEvent;
		
		//GoogleIAB Event remove
		//Remove all events
		GoogleIABManager.billingSupportedEvent -= billingSupportedEvent;
		GoogleIABManager.billingNotSupportedEvent -= billingNotSupportedEvent;
		GoogleIABManager.queryInventorySucceededEvent -= queryInventorySucceededEvent;
		GoogleIABManager.queryInventoryFailedEvent -= queryInventoryFailedEvent;
		GoogleIABManager.purchaseCompleteAwaitingVerificationEvent -= purchaseCompleteAwaitingVerificationEvent;
		GoogleIABManager.purchaseSucceededEvent -= purchaseSucceededEvent;
		GoogleIABManager.purchaseFailedEvent -= purchaseFailedEvent;
		GoogleIABManager.consumePurchaseSucceededEvent -= consumePurchaseSucceededEvent;
		GoogleIABManager.consumePurchaseFailedEvent -= consumePurchaseFailedEvent;
		
		//Ending the monetization methods
		if (instance == this)
			FlurryAndroid.onEndSession();
		
 		Debug.Log("C#: Disabling and removing Tapjoy Events");
		TapjoyPlugin.connectCallSucceeded -= HandleTapjoyConnectSuccess;
		TapjoyPlugin.connectCallFailed -= HandleTapjoyConnectFailed;
		TapjoyPlugin.getTapPointsSucceeded -= HandleGetTapPointsSucceeded;
		TapjoyPlugin.getTapPointsFailed -= HandleGetTapPointsFailed;
		TapjoyPlugin.spendTapPointsSucceeded -= HandleSpendTapPointsSucceeded;
		TapjoyPlugin.spendTapPointsFailed -= HandleSpendTapPointsFailed;
		TapjoyPlugin.awardTapPointsSucceeded -= HandleAwardTapPointsSucceeded;
		TapjoyPlugin.awardTapPointsFailed -= HandleAwardTapPointsFailed;
		TapjoyPlugin.tapPointsEarned -= HandleTapPointsEarned;
		TapjoyPlugin.getFullScreenAdSucceeded -= HandleGetFullScreenAdSucceeded;
		TapjoyPlugin.getFullScreenAdFailed -= HandleGetFullScreenAdFailed;
		TapjoyPlugin.getDisplayAdSucceeded -= HandleGetDisplayAdSucceeded;
		TapjoyPlugin.getDisplayAdFailed -= HandleGetDisplayAdFailed;
		TapjoyPlugin.videoAdStarted -= HandleVideoAdStarted;
		TapjoyPlugin.videoAdFailed -= HandleVideoAdFailed;
		TapjoyPlugin.videoAdCompleted -= HandleVideoAdCompleted;
		TapjoyPlugin.viewOpened -= HandleViewOpened;
		TapjoyPlugin.viewClosed -= HandleViewClosed;
		TapjoyPlugin.showOffersFailed -= HandleShowOffersFailed;
		
	}
	
	void dismissingScreenEvent()
    {
        Debug.Log("Admob dismissingScreenEvent");
    }


    void failedToReceiveAdEvent(string error)
    {
        Debug.Log("Admob failedToReceiveAdEvent: " + error);
    }


    void leavingApplicationEvent()
    {
        Debug.Log("Admob leavingApplicationEvent");
    }


    void presentingScreenEvent()
    {
        Debug.Log("Admob presentingScreenEvent");
    }


    void receivedAdEvent()
    {
        Debug.Log("Admob receivedAdEvent");
    }


    /// <summary>
    /// Dismissing, leaving and presenting all start the cooldown that Update counts toward 60
    /// seconds, blocking further interstitials until it ends.
    /// </summary>
    void interstitialDismissingScreenEvent()
    {
        Debug.Log("Admob interstitialDismissingScreenEvent");
		 
		bEnableTimer = true;			
    }


    /// <summary>
    /// Unless coins were bought, flags the fallback so the next Update shows a Chartboost
    /// interstitial under the last placement name.
    /// </summary>
    void interstitialFailedToReceiveAdEvent(string error)
    {
        Debug.Log("Admob interstitialFailedToReceiveAdEvent: " + error);
		if(bCoinBuyed == false)
		{
			bCharboostFailed = true;
			
		}
    }


    void interstitialLeavingApplicationEvent()
    {
        Debug.Log("Admob interstitialLeavingApplicationEvent");
		bEnableTimer = true;			
    }


    void interstitialPresentingScreenEvent()
    {
        Debug.Log("Admob interstitialPresentingScreenEvent");
		bEnableTimer = true;			
    }


    void interstitialReceivedAdEvent()
    {
        Debug.Log("Admob interstitialReceivedAdEvent");
    }
	
	//------------------------------------------
	//	Chartboost Events
	//------------------------------------------
	
	void ChartboostdidFailToLoadInterstitialEvent(string location) {
        Debug.Log("Chartboost didFailToLoadInterstitialEvent: "+location);
    }
	
	void ChartboostdidDismissInterstitialEvent(string location) {
        Debug.Log(" Chartboost didDismissInterstitialEvent: " + location);
    }

    void ChartboostdidCloseInterstitialEvent(string location) {
        Debug.Log(" ChartboostdidCloseInterstitialEvent: " + location);
    }

    void ChartboostdidClickInterstitialEvent(string location) {
        Debug.Log(" Chartboost didClickInterstitialEvent: " + location);
    }

    void ChartboostdidCacheInterstitialEvent(string location) {
        Debug.Log("Chartboost didCacheInterstitialEvent: "+location);
    }

    void ChartboostdidShowInterstitialEvent(string location) {
        Debug.Log("Chartboost didShowInterstitialEvent: "+location);
    }
	
	
	void ChartboostdidFailToLoadMoreAppsEvent() {
      Debug.Log("Chartboost didFailToLoadMoreAppsEvent");
  }
	
  void ChartboostdidDismissMoreAppsEvent() {
      Debug.Log("Chartboost didDismissMoreAppsEvent");
  }

  void ChartboostdidCloseMoreAppsEvent() {
      Debug.Log("Chartboost didCloseMoreAppsEvent");
  }

  void ChartboostdidClickMoreAppsEvent() {
      Debug.Log("Chartboost didClickMoreAppsEvent");
  }

  void ChartboostdidCacheMoreAppsEvent() {
      Debug.Log("Chartboost didCacheMoreAppsEvent");
  }

  void ChartboostdidShowMoreAppsEvent() {
      Debug.Log("Chartboost didShowMoreAppsEvent");
  }
 
	
	//------------------------------------------
	//	GoogleIAB Events
	//------------------------------------------

    public void PurchaseProduct(string productID)
    {
		if(IsBillingSupported == true)
			GoogleIAB.purchaseProduct(productID);
	}
	
	/// <summary>
	/// Destroys the AdMob banner and then hides the second banner on whichever scene object is
	/// current, chosen by IsMainMenu; if that object is absent only the AdMob banner is removed.
	/// </summary>
	private void RemoveBannerAd()
	{
		AdMobAndroid.destroyBanner();
		if(IsMainMenu == true)
		{
			GameObject go_Main = GameObject.Find("Main");
			if(go_Main != null)
			{
				go_Main.GetComponent<MainMenu>().iadBannerHide();
			}
		}
		else
		{
			GameObject go_Player = GameObject.Find("Player");
			if(go_Player != null)
			{
				go_Player.GetComponent<GameMain>().iadBannerHide();
			}
		}
	}
	
	
	//Events
	void billingSupportedEvent()	
	{			
		Debug.Log( "billingSupportedEvent" );				
		IsBillingSupported = true;			
	}												
	void billingNotSupportedEvent( string error )	
	{			
		Debug.Log( "billingNotSupportedEvent: " + error );				
		IsBillingSupported = false;		
	}			
	
	/// <summary>
	/// Credits or reverses each owned purchase through purchaseReset, then consumes every
	/// purchased, refunded or canceled product in one batch so those products can be bought again;
	/// a null purchases list would throw here.
	/// </summary>
	void queryInventorySucceededEvent( List<GooglePurchase> purchases, List<GoogleSkuInfo> skus )	
	{		
	    List<string> connsumed_list = new List<string>();		
		
		Debug.Log( "queryInventorySucceededEvent" );				
		for(int i =0; i<purchases.Count; i++)		
		{			
			purchaseReset(purchases[i]);
			if( purchases[i].purchaseState == (GooglePurchase.GooglePurchaseState.Purchased ) ||             
				purchases[i].purchaseState == (GooglePurchase.GooglePurchaseState.Refunded) ||
				purchases[i].purchaseState == (GooglePurchase.GooglePurchaseState.Canceled))
			{
				connsumed_list.Add(purchases[i].productId);	
			}
			
		}			
		// The list is copied into an array because the consume call takes a string array.
		int count = connsumed_list.Count;										
		if( count > 0 )		
		{			
			string[] tmp_strs = new string[count];
			for(int i =0; i<count; i++)
			{
				tmp_strs[i] = connsumed_list[i];	
			}						
			GoogleIAB.consumeProducts( tmp_strs );	
		}	
	}			
	
	void queryInventoryFailedEvent( string error )	
	{			
		Debug.Log( "queryInventoryFailedEvent: " + error );		
	}			
	
	void purchaseCompleteAwaitingVerificationEvent( string purchaseData, string signature )	
	{			
		Debug.Log( "purchaseCompleteAwaitingVerificationEvent. purchaseData: " + purchaseData + ", signature: " + signature);		
	}			
	
	/// <summary>
	/// Applies one inventory entry: a purchase maps its product id to a coin amount and awards it,
	/// a refund sets the purchase flag back to false and spends the same amount. An id that matches
	/// none of the three products yields 0 coins. Other states are ignored here; the caller still
	/// consumes canceled ones.
	/// </summary>
	void purchaseReset( GooglePurchase purchase )
	{
		if(purchase.purchaseState == (GooglePurchase.GooglePurchaseState.Purchased))							
		{					
			Debug.Log("InApp_TransactionFinish:" + purchase.productId);									

			int loadMoney = 0;
			if(purchase.productId.Equals("trucksim_np_coin_a") == true)
			{
				loadMoney = 20000;
			}
			if(purchase.productId.Equals("trucksim_np_coin_b") == true)
			{
				loadMoney = 40000;
			}
			if(purchase.productId.Equals("trucksim_np_coin_c") == true)
			{
				loadMoney = 100000;
			}
			// Only the first purchase removes the banner; the flag is set again below, so later
			// purchases skip the banner call.
			if(bCoinBuyed == false)
			{	
				bCoinBuyed = true;
				RemoveBannerAd();
			}
			Save();
			
			string strnum = string.Format("{0}",loadMoney);
			Dictionary<string, string> dict = new Dictionary<string, string>();
            dict.Add("Coin", strnum);			
            FlurryAndroid.logEvent ("coinshop_coins_purchased", dict);
	
			bCoinBuyed = true;	
			AwardTapPoints(loadMoney);
			
		}		
		else if(purchase.purchaseState == (GooglePurchase.GooglePurchaseState.Refunded))
		{			
			Debug.Log("InApp_Transaction_REFUNDED :" + purchase.productId);			
			int loadMoney = 0;
			if(purchase.productId.Equals("trucksim_np_coin_a") == true)
			{
				loadMoney = 20000;
			}
			if(purchase.productId.Equals("trucksim_np_coin_b") == true)
			{
				loadMoney = 40000;
			}
			if(purchase.productId.Equals("trucksim_np_coin_c") == true)
			{
				loadMoney = 100000;
			}
			// Refunding clears the no-ads flag, so Update and ShowPlayHavenPlacement resume
			// interstitials; for example a refund of the 40000 product lowers userCoinNum by
			// 40000.
			bCoinBuyed = false;
			SpendTapPoints(loadMoney);
			Save();
			
			string strnum = string.Format("{0}",loadMoney);
			Dictionary<string, string> dict = new Dictionary<string, string>();
            dict.Add("Coin", strnum);			
            FlurryAndroid.logEvent ("coinshop_coins_refund", dict);				
		}
	}
	
	/// <summary>
	/// Handles a completed purchase the same way purchaseReset handles inventory, then consumes the
	/// product itself; a canceled purchase is only consumed.
	/// </summary>
	void purchaseSucceededEvent( GooglePurchase purchase )	
	{				
		Debug.Log( "purchaseSucceededEvent: " + purchase );						
		if(purchase.purchaseState == (GooglePurchase.GooglePurchaseState.Purchased))							
		{					
			Debug.Log("InApp_TransactionFinish:" + purchase.productId);									

			int loadMoney = 0;
			if(purchase.productId.Equals("trucksim_np_coin_a") == true)
			{
				loadMoney = 20000;
			}
			if(purchase.productId.Equals("trucksim_np_coin_b") == true)
			{
				loadMoney = 40000;
			}
			if(purchase.productId.Equals("trucksim_np_coin_c") == true)
			{
				loadMoney = 100000;
			}
			if(bCoinBuyed == false)
			{	
				bCoinBuyed = true;
				RemoveBannerAd();
			}
			Save();
			
			string strnum = string.Format("{0}",loadMoney);
			Dictionary<string, string> dict = new Dictionary<string, string>();
            dict.Add("Coin", strnum);			
            FlurryAndroid.logEvent ("coinshop_coins_purchased", dict);
	
			bCoinBuyed = true;	
			AwardTapPoints(loadMoney);

			// Consuming lets the same product be bought again and keeps it out of later inventory
			// queries.
			GoogleIAB.consumeProduct(purchase.productId);
		}		
		else if(purchase.purchaseState == (GooglePurchase.GooglePurchaseState.Refunded))
		{			
			Debug.Log("InApp_Transaction_REFUNDED :" + purchase.productId);			
			int loadMoney = 0;
			if(purchase.productId.Equals("trucksim_np_coin_a") == true)
			{
				loadMoney = 20000;
			}
			if(purchase.productId.Equals("trucksim_np_coin_b") == true)
			{
				loadMoney = 40000;
			}
			if(purchase.productId.Equals("trucksim_np_coin_c") == true)
			{
				loadMoney = 100000;
			}
			bCoinBuyed = false;
			SpendTapPoints(loadMoney);
			Save();
			
			string strnum = string.Format("{0}",loadMoney);
			Dictionary<string, string> dict = new Dictionary<string, string>();
            dict.Add("Coin", strnum);			
            FlurryAndroid.logEvent ("coinshop_coins_refund", dict);		
			
			GoogleIAB.consumeProduct(purchase.productId);
		}		
		else if(purchase.purchaseState == (GooglePurchase.GooglePurchaseState.Canceled))
		{			
			GoogleIAB.consumeProduct(purchase.productId);		
		}				
	}			
	
	void purchaseFailedEvent( string error )	
	{			
		Debug.Log( "purchaseFailedEvent: " + error );				
	}			
	
	void consumePurchaseSucceededEvent( GooglePurchase purchase )	
	{			
	}			
	
	void consumePurchaseFailedEvent( string error )	
	{			
		Debug.Log( "consumePurchaseFailedEvent: " + error );					
	}	
	
	//--------------------------------
	//	Tapjoy events
	//--------------------------------
	
	public void HandleTapjoyConnectSuccess()
	{
		Debug.Log("C#: HandleTapjoyConnectSuccess");
	}

	public void HandleTapjoyConnectFailed()
	{
		Debug.Log("C#: HandleTapjoyConnectFailed");
	}
	
	/// <summary>
	/// Reconciles the server balance with the local one without ever lowering the local count.
	/// Local 500 and server 800 gives addMoney 300, which is added and logged as earned. Local 800
	/// and server 500 gives -300, so the 300 difference is awarded on the server and the local
	/// value stays 800.
	/// </summary>
	void HandleGetTapPointsSucceeded(int points)
	{
		int addMoney = points - userCoinNum;
		if(addMoney >= 0)
		{
			userCoinNum += addMoney;
			Dictionary<string, string> dict = new Dictionary<string, string>();
			dict.Add("points", addMoney.ToString());
			FlurryAndroid.logEvent("CurrencyEarned", dict, false);
		}
		else
		{
			// Calls the plugin directly instead of AwardTapPoints so the local count is not
			// increased a second time.
			TapjoyPlugin.AwardTapPoints(userCoinNum-points);
		}
	}

	public void HandleGetTapPointsFailed()
	{
	}
		
	public void HandleSpendTapPointsSucceeded(int points)
	{
	}

	public void HandleSpendTapPointsFailed()
	{
	}
	
	public void HandleAwardTapPointsSucceeded()
	{
	}

	public void HandleAwardTapPointsFailed()
	{
	}
	
	public void HandleTapPointsEarned(int points)
	{
	}
	
	
	/// <summary>
	/// Shows the full-screen ad as soon as it is fetched; the view callbacks below track whether it
	/// is on screen.
	/// </summary>
	public void HandleGetFullScreenAdSucceeded()
	{
		TapjoyPlugin.ShowFullScreenAd();
	}

	public void HandleGetFullScreenAdFailed()
	{
		//ignore
	}
	
	public void HandleGetDisplayAdSucceeded()
	{
	}

	public void HandleGetDisplayAdFailed()
	{}

	public void HandleVideoAdStarted()
	{
	}

	public void HandleVideoAdFailed()
	{
	}

	public void HandleVideoAdCompleted()
	{	
	}
	
	public void HandleViewOpened(TapjoyViewType viewType)
	{	
		openingFullScreenAd = true;
	}

	public void HandleViewClosed(TapjoyViewType viewType)
	{
		openingFullScreenAd = false;
	}
	
	public void HandleShowOffersFailed()
	{
		openingFullScreenAd = false;
	}
	
	/// <summary>
	/// Changes the local count immediately without waiting for the server reply, whose callbacks do
	/// nothing; there is no bound check, so spending more than the balance leaves userCoinNum
	/// negative.
	/// </summary>
	public void SpendTapPoints(int amount)
	{
		userCoinNum -= amount;
		TapjoyPlugin.SpendTapPoints(amount);
	}
	
	/// <summary>
	/// Like SpendTapPoints, the local count moves first and the server is told afterwards; a later
	/// GetTapPoints reconcile closes any gap.
	/// </summary>
	public void AwardTapPoints(int amount)
	{
		userCoinNum += amount;
		TapjoyPlugin.AwardTapPoints(amount);
	}
	
	public string GetVersionString() 
	{
	
		return VersionString;
	}
	
	/// <summary>
	/// Coroutine that downloads the single bundle at url (version 6), reporting progress to the
	/// label if one was found. It marks the download as active so OnApplicationPause can restart
	/// it, and clears those markers at the end whether or not the bundle arrived.
	/// </summary>
	IEnumerator IELoadAssets(int liga)
	{
		currloadingLiga = liga;
		bAssetsBeginLoading = true;
      	yield return StartCoroutine(AssetBundleManager.downloadAssetBundle(url, 6, alsoFelirat));
        bundle = AssetBundleManager.getAssetBundle (url, 6);
        bAssetsLoaded = bundle != null;
        currentAssetsUrl = url;
		// Any label text other than the ready message is treated as a status or error and shown in
		// the message box.
		if(alsoFelirat != null )
		{
			if(alsoFelirat.text.Contains("Select your truck to play")==false)
				ShowMessageBox(alsoFelirat.text);			
		}
		// The league is marked downloaded only when a download screen exists and the bundle
		// loaded, so without a screen the next call goes through the connection check again.
		if(DownloadScreen != null)
		{
			DownloadScreen.SetActive(false);
			if (bAssetsLoaded)
				loadedgameLeague[liga-1] = 3;
		}
		bAssetsBeginLoading = false;
		currloadingLiga = -1;
	}
	
	/// <summary>
	/// Prepares the shared bundle for a 1-based league number; liga only selects the
	/// loadedgameLeague slot, and the same url is fetched for every league. A league marked 3
	/// retries a missing bundle without a connection check or download screen, while other leagues
	/// need a LAN connection and show the screen. When the bundle is already cached the label is
	/// set to the ready message, which IELoadAssets skips when choosing what to show.
	/// </summary>
	public void loadWWWAssets(int liga)
	{
		GameObject gfelirat = GameObject.Find ("alsoFelirat");
		if(gfelirat != null)
		{
			alsoFelirat = gfelirat.GetComponent<UILabel>();
		}
		bool bHaveConnection = false;
		// Only a local-area (Wi-Fi) connection counts; carrier data is treated as no connection.
		if(iPhoneSettings.internetReachability == iPhoneNetworkReachability.ReachableViaLocalAreaNetwork)
		{	
			bHaveConnection = true;		
		}
							
	    if (loadedgameLeague[liga-1] == 3)
	    {
	        if (bAssetsLoaded == true)
	        {
	            // Any previously loaded bundle is unloaded with its objects before the cache is
	            // checked again.
	            AssetBundleManager.Unload (currentAssetsUrl, 6, true);
	            bAssetsLoaded = false;
	        }
			
	        bundle = AssetBundleManager.getAssetBundle (url, 6);
			
	        if (bundle == null)
	        {
				
	            // Stopping every coroutine on this component cancels an in-flight download, so at
	            // most one IELoadAssets runs at a time.
	            StopAllCoroutines();
	            StartCoroutine(IELoadAssets(liga));
	        }
	        else
	        {
	            if (alsoFelirat != null)
	            {
	                alsoFelirat.text = "Select your truck to play";
	            }
	        }
	    }
		else
		{
	        if (bAssetsLoaded == true)
	        {
	            AssetBundleManager.Unload (currentAssetsUrl, 6, true);
	            bAssetsLoaded = false;
	        }
	
	        bundle = AssetBundleManager.getAssetBundle (url, 6);
	        if (bundle == null)
	        {
				if(bHaveConnection == true)
				{
					//the bundle is null, download it now
					if(DownloadScreen != null)
					{
						DownloadScreen.SetActive(true);
					}
	            	StopAllCoroutines();
	            	StartCoroutine(IELoadAssets(liga));
				}
				else
				{
					ShowMessageBox("No Internet access! Please try again later.");
				}
	        }
	        else
	        {
	            if (alsoFelirat != null)
	            {
	                alsoFelirat.text = "Select your truck to play";
	            }
	        }
		}
	}
	
	/// <summary>
	/// Does nothing when no panel is assigned; otherwise msgHelper must also be assigned, since it
	/// is used without a null check.
	/// </summary>
	public void GlobalMessagePanelClose()
	{
		if(MessagePanel != null)
		{
			bMessagePanelOpened = false;
			msgHelper.SetText(string.Empty);
			MessagePanel.SetActive(false);			
		}
	}
	
	void ShowMessageBox(string txt)
	{
		if(MessagePanel != null)
		{
			bMessagePanelOpened = true;
			MessagePanel.SetActive(true);
			msgHelper.SetText(txt);
		}
	}
		
	/// <summary>
	/// Must run before any ad or purchase call, which is why Start calls it first. The interstitial
	/// requested here is what ShowPlayHavenPlacement later finds ready, the analytics session
	/// opened here is closed in OnDisable, and the first GetTapPoints reply triggers the balance
	/// reconcile.
	/// </summary>
	void InitMonetizeThings()
	{
		//Initializing Admob 			
        AdMobAndroid.init("YOUR_ADMOB_BANNER_UNIT_ID");
        AdMobAndroid.requestInterstital("YOUR_ADMOB_INTERSTITIAL_UNIT_ID");
		
		//Flurry init  		
			FlurryAndroid.onStartSession("YOUR_FLURRY_API_KEY");
		
		//Chartboost init
			Chartboost.CBBinding.init();
		
		//GoogleIAB init 
		string base64EncodedPublicKey = "YOUR_GOOGLE_PLAY_PUBLIC_KEY";
		GoogleIAB.init( base64EncodedPublicKey );
		
		GoogleIAB.enableLogging (true);
			
		if(Application.platform==RuntimePlatform.Android)
		{
      		// Attaches the current thread to the Java VM so the Android plugin calls that follow
      		// can use JNI.
      		AndroidJNI.AttachCurrentThread();
		}
		
		//Tapjoy init
						
		TapjoyPlugin.EnableLogging(true);
        if (Application.platform == RuntimePlatform.Android)
        {            
		    TapjoyPlugin.RequestTapjoyConnect("YOUR_TAPJOY_ANDROID_APP_ID", "YOUR_TAPJOY_ANDROID_SECRET_KEY");
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            Dictionary<string, string> flags = new Dictionary<string, string>();
            flags.Add("TJC_OPTION_COLLECT_MAC_ADDRESS", "1");
            TapjoyPlugin.RequestTapjoyConnect("YOUR_TAPJOY_IOS_APP_ID", "YOUR_TAPJOY_IOS_SECRET_KEY", flags);
        }
		//GetTapPoints
		TapjoyPlugin.GetTapPoints();
		//Request DisplayAd
		TapjoyPlugin.GetDisplayAd();
	
	}
	
   /// <summary>
   /// The singleton check runs before any data is touched, so a duplicate created by reloading a
   /// scene is destroyed without overwriting progress. The surviving object is kept across scene
   /// loads, its progress is reset to defaults, and Load then overlays saved values, which is why
   /// the defaults must come before Load.
   /// </summary>
   void Awake()
    {	
		Application.targetFrameRate = 60;
		
    	if (instance != null && instance != this)
		{
          Destroy(this.gameObject);
          return;
		}
   		else 
		{
         	instance = this;
		}
	 	
	    DontDestroyOnLoad(gameObject);	
			
	    for(int i = 0; i < 5; i++)
	    {
	        for(int j = 0; j < 10; j++)
	        {
	            gameLeague[i,j] = 0;
	        }
	    }	
	
	    for(int i = 0; i < 5; i++)
	    {
	        for(int j = 0; j < 10; j++)
	        {
	            gameLeagueStar[i,j] = 0;
	        }
	    }	

	    for(int i = 0; i < 5; i++)
	    {
	        LeagueLock[i] = 0;
	        loadedgameLeague[i] = 0;	
	    }	
	
	    // Default unlocks: league 1 and the first level of every league are open, so a missing or
	    // mismatched save file still gives playable levels.
	    LeagueLock[0] = 1;	
	    gameLeague[0,0] = 1;
	    gameLeague[1,0] = 1;
	    gameLeague[2,0] = 1;
	    gameLeague[3,0] = 1;
	    gameLeague[4,0] = 1;
	
	    Load();
		
		bgEffect = GetComponent<AudioSource>();
	}	
		
	/// <summary>
	/// Saves on both pause and resume. On resume it also shows a placement, logs the resume and
	/// refreshes the point balance. If a bundle download was running, setting bAssetsLoaded first
	/// makes loadWWWAssets unload before it restarts the download for the same league.
	/// </summary>
	void OnApplicationPause(bool pause) 
	{		
	    string canvasName = "aplication_paused";
	    string canvasDesc = string.Empty;

	    if (pause) 
		{
	    }
		else 
		{
	       canvasName = "aplication_resumed";
	       ShowPlayHavenPlacement("app_resume", "cy_app_resume");
		   SendFlurryEvent("app_resume", null);
		   TapjoyPlugin.GetTapPoints();
	       if (bAssetsBeginLoading == true && currloadingLiga != -1)  // continue downloading assets
	       {				
			    bAssetsLoaded = true;		
				loadWWWAssets(currloadingLiga);
	       }	
		}
	    Save ();
	}		

	/// <summary>
	/// Plugins are initialized before the launch placement and analytics event that depend on them,
	/// and the inventory query lets purchases owned before launch be credited.
	/// </summary>
	void Start()
    {
			
		InitMonetizeThings();
	
		ShowPlayHavenPlacement("game_launch", "cy_game_launch");
		SendFlurryEvent("app_launch", null);
				
		String[] sSearch = { "trucksim_free_coin_a", "trucksim_free_coin_b", "trucksim_free_coin_c" };		
		GoogleIAB.queryInventory (sSearch );	
	
   }	
	
   /// <summary>
   /// Indices are 1-based; league 2 level 3 writes [1,2], and a lower star count never replaces a
   /// higher one.
   /// </summary>
   public void SetStars(int starNum)
   {	
	  if (gameLeagueStar[CurrentLiga-1, CurreltLevel-1] <= starNum)
        gameLeagueStar[CurrentLiga-1, CurreltLevel-1] = starNum;
   }	

	
   /// <summary>
   /// Maps the current league and level to a threshold slot, e.g. league 3 level 4 gives 10*2+3 =
   /// 23. Times are compared with &lt;= starting from the three-star threshold: with x=120, y=90,
   /// z=60, a time of 75 fails z, passes y and returns 2, and a time above 120 returns 0.
   /// </summary>
   public int GetSpeedStar(int elTime)
   {	
	int levelNumber = 10 * (CurrentLiga-1) + (CurreltLevel-1);	
	int starNum;	
	int star1 = (int)gameLeagueSpeed[levelNumber].x;	
	int star2 = (int)gameLeagueSpeed[levelNumber].y;	
	int star3 = (int)gameLeagueSpeed[levelNumber].z;	
	
	Debug.Log(CurrentLiga.ToString() + ";"+ CurreltLevel.ToString()+";"+levelNumber.ToString() + ";"+ elTime.ToString()+";"+star1.ToString()+";"+star2.ToString()+";"+star3.ToString());			
	
	if(elTime <= star3)
	{		
		starNum = 3;	
	}		
	else	
	{		
		if(elTime <= star2)	
		{				
			starNum = 2;		
		}		
		else		
		{				
		    if(elTime <= star1)			
			{				
				starNum = 1;			
			}			
			else			
			{				
				starNum = 0;			
			}						
		}	
    }		
	
	return starNum;	
  }	
	
   /// <summary>
   /// Runs every frame from Update. Within each league, a locked level (other than the first)
   /// unlocks when the level before it has at least one star, and unlocking index 8 also opens
   /// index 9. The scan goes left to right, so a chain only advances as far as earned stars allow.
   /// Levels already open are never locked again, and nothing here is saved until Save runs.
   /// </summary>
   void UpdateFlags()
   {	
	for (int j=0;j<5;j++)	
	{		
		for (int i=0;i<10;i++)		
		{			
			if (gameLeague[j,i]==0 && i>0)			
			{				
				if (gameLeagueStar[j,i-1]>=1)				
				{					
					gameLeague[j,i]=1;					
					if (i==8) gameLeague[j,i+1]=1;				
					
				} else				
				{		gameLeague[j,i]=0;			
					  }			
			}			
		}		
	}	
  }
  
  /// <summary>
  /// Opens all 50 levels in memory; the change persists only when Save is called later.
  /// </summary>
  public void EnableAllLevel()
  {
  	gameLeague[0,0] = 1;
	gameLeague[0,1] = 1;
	gameLeague[0,2] = 1;
	gameLeague[0,3] = 1;
	gameLeague[0,4] = 1;
	gameLeague[0,5] = 1;
	gameLeague[0,6] = 1;
	gameLeague[0,7] = 1;
	gameLeague[0,8] = 1;	
	gameLeague[0,9] = 1;
	
  	gameLeague[1,0] = 1;
	gameLeague[1,1] = 1;
	gameLeague[1,2] = 1;
	gameLeague[1,3] = 1;
	gameLeague[1,4] = 1;
	gameLeague[1,5] = 1;
	gameLeague[1,6] = 1;
	gameLeague[1,7] = 1;
	gameLeague[1,8] = 1;	
	gameLeague[1,9] = 1;

  	gameLeague[2,0] = 1;
	gameLeague[2,1] = 1;
	gameLeague[2,2] = 1;
	gameLeague[2,3] = 1;
	gameLeague[2,4] = 1;
	gameLeague[2,5] = 1;
	gameLeague[2,6] = 1;
	gameLeague[2,7] = 1;
	gameLeague[2,8] = 1;
	gameLeague[2,9] = 1;

	gameLeague[3,0] = 1;
	gameLeague[3,1] = 1;
	gameLeague[3,2] = 1;
	gameLeague[3,3] = 1;
	gameLeague[3,4] = 1;
	gameLeague[3,5] = 1;
	gameLeague[3,6] = 1;
	gameLeague[3,7] = 1;
	gameLeague[3,8] = 1;	
	gameLeague[3,9] = 1;
	
	gameLeague[4,0] = 1;
	gameLeague[4,1] = 1;
	gameLeague[4,2] = 1;
	gameLeague[4,3] = 1;
	gameLeague[4,4] = 1;
	gameLeague[4,5] = 1;
	gameLeague[4,6] = 1;
	gameLeague[4,7] = 1;
	gameLeague[4,8] = 1;
	gameLeague[4,9] = 1;
  }
  
   /// <summary>
   /// After unlocking levels and setting volume, purchasers skip all interstitial logic. Otherwise
   /// a running cooldown counts to 60 seconds (about 3600 frames at the 60 fps target) and then
   /// clears bEnableTimer so the next placement can show an ad. A pending fallback instead shows
   /// and re-caches a Chartboost interstitial and leaves the timer on, so a fresh cooldown follows.
   /// </summary>
   void Update()
    {	
	UpdateFlags();	
	
	if(bgEffect != null)
	{
		// Volume is stored as 0 to 100 and scaled to Unity's 0 to 1 range, so the default 80 gives
		// 0.8.
		bgEffect.volume = SoundFxValue / 100.0f;
	}
	
	if(bCoinBuyed == true)
	{
		return;
	}
	if(bEnableTimer == true)
	{
		if(bCharboostFailed == false)
		{
			chartboosTimer += Time.deltaTime;
			if(chartboosTimer > 60)
			{
				chartboosTimer = 0;
				Debug.Log("chartboosTimer stop");
				bEnableTimer = false;
			}
		}
		else
		{
			Chartboost.CBBinding.showInterstitial(chartboostIntersitialName);
			Chartboost.CBBinding.cacheInterstitial(chartboostIntersitialName) ;
			intersitialRequestSended = false;
			bCharboostFailed = false;
			admobTimer = 0;
			bEnableTimer = true;
		}
		
	}
			
   }
  
   public void StartBgEffect()
   {
   		if(bgEffect != null)
			bgEffect.Play();   
   }
	
   public void StopBgEffect()
   {
   		if(bgEffect != null)
			bgEffect.Stop();
   }	

    /// <summary>
    /// Records the placement name even for purchasers, since the Chartboost fallback in Update uses
    /// it. With no cooldown or pending fallback, a ready AdMob interstitial is shown and the next
    /// one requested; otherwise the fallback flag is set. Both paths start the cooldown, so two
    /// calls in a row show at most one ad.
    /// </summary>
    public void ShowPlayHavenPlacement(string name, string cydia_name)
    {
		chartboostIntersitialName = name;
		Debug.Log("ShowPlayHavenPlacement [" + name + "]");
		if(bCoinBuyed == true)
			return ;
		
		if(bEnableTimer == false && bCharboostFailed == false)
		{
            Debug.Log("ShowChartboostPlacement [" + name + "]");
	        Debug.Log("AdMobAndroid.displayInterstital");
	        if (AdMobAndroid.isInterstitalReady())
	        {
	            Debug.Log("AdMobAndroid.displayInterstital");
	            AdMobAndroid.displayInterstital();
	            AdMobAndroid.requestInterstital("YOUR_ADMOB_INTERSTITIAL_UNIT_ID");
	            intersitialRequestSended = false;  
				bEnableTimer = true;
            }
	        else
	        {
				bCharboostFailed = true;
				bEnableTimer = true;
	        }		
		}		
		else
		{
			Debug.Log("bEnableTimer = [" + bEnableTimer.ToString() + "] bCharboostFailed = [" + bCharboostFailed.ToString()+ "]");
			Debug.Log("chartboosTimer [" + chartboosTimer.ToString()+ "]");
		}
    }
	
	/// <summary>
	/// While the bundle is not loaded, looks up the progress slider on every GUI pass and copies
	/// the download percentage into it; without the slider object nothing happens.
	/// </summary>
	void OnGUI()
	{
		if(bAssetsLoaded == false)
		{
			GameObject objProgressBar = GameObject.Find("DProgressBar");
			if(objProgressBar != null)
	        {
				UISlider progressBar = objProgressBar.GetComponent<UISlider>();
		        progressBar.sliderValue = AssetBundleManager.GetDownloadPercent();	
	        }
		}
	}
}
