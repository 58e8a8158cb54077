/*
 * Runs the home screen between digs. Start caches the HUD and the CoinHouse, Hotel and Sleep
 * canvas groups, and Update mirrors GlobalGameManager's energy, inventory and money each frame.
 * CoinHouse banks carried coins as money. Hotel starts the showAd coroutine, which sells energy
 * once per stay. startDigging clears that once-per-stay flag before loading Level1.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Ads;
using System.Collections;

public class HomeManager : MonoBehaviour {
    private Slider energy;
    private Slider weight;
    private Text moneyComponent;
    private Reward rewardAd;

    private CanvasGroup coinHouseCanvasGroup;
    private CanvasGroup hotelCanvasGroup;
    private CanvasGroup sleepCanvasGroup;
    public AudioSource selectAudio;
    bool inHotel;
    bool slept = false;
	// Use this for initialization
	void Start () {
        rewardAd = Ads.Reward.Asset();

        selectAudio = GetComponent<AudioSource>();
        coinHouseCanvasGroup = GameObject.Find("CoinHouseUI").GetComponent<CanvasGroup>();
        hotelCanvasGroup = GameObject.Find("HotelUI").GetComponent<CanvasGroup>();
        sleepCanvasGroup = GameObject.Find("SleepUI").GetComponent<CanvasGroup>();
        energy = GameObject.Find("Energy").GetComponent<Slider>();
        weight = GameObject.Find("Weight").GetComponent<Slider>();
        moneyComponent = GameObject.Find("Money").GetComponent<Text>();
        energy.interactable = false;
        weight.interactable = false;

        energy.minValue = 0;
        weight.minValue = 0;
    }
	
	// Update is called once per frame
	void Update () {
        energy.maxValue = GlobalGameManager.instance.playerMaxEnergy;
        energy.value = GlobalGameManager.instance.playerCurrentEnergy;

        weight.maxValue = GlobalGameManager.instance.playerInventorySize;
        weight.value = GlobalGameManager.instance.playerCurrentInventory;

        moneyComponent.text = "$" + GlobalGameManager.instance.playerMoney.ToString();
    }

    public void BackToMainMenu() {
        selectAudio.Play();
        GlobalGameManager.instance.backToMainMenu();
    }

    public void CoinHouse() {
        selectAudio.Play();
        coinHouseCanvasGroup.alpha = 1;
        coinHouseCanvasGroup.interactable = true;
        coinHouseCanvasGroup.blocksRaycasts = true;
        // Coins are banked only when the inventory is non-empty. The text shows the amount before
        // playerCoin is zeroed.
        if (GlobalGameManager.instance.playerCurrentInventory > 0) {
            GameObject.Find("CoinHouseText").GetComponent<Text>().text = "$" + GlobalGameManager.instance.playerCoin.ToString();
            GlobalGameManager.instance.playerMoney += GlobalGameManager.instance.playerCoin;
            GlobalGameManager.instance.playerCoin = 0;
            GlobalGameManager.instance.playerCurrentInventory = 0;
        }
    }
    IEnumerator showAd () {
        GlobalGameManager gameManager = GlobalGameManager.instance;
        Text msg = GameObject.Find("HotelText").GetComponent<Text>();
        // Energy missing from full, priced at two money per point. For example, max 10 and current
        // 4 give addEnergy 6 and cost 12. The cost is fixed here, before any halving below.
        int addEnergy = gameManager.playerMaxEnergy - gameManager.playerCurrentEnergy;
        int cost = addEnergy * 2;   // cost per point of energy
        // UI Management:
        sleepCanvasGroup.alpha = 0;
        hotelCanvasGroup.alpha = 1;
        hotelCanvasGroup.interactable = true;
        hotelCanvasGroup.blocksRaycasts = true;
        // slept stays true after the first stay until startDigging clears it, so later visits only
        // show the closed message.
        if(slept) {
            msg.text = "Opens at 6pm";
        } else if ( addEnergy <= 0 ) {
            msg.text = "Get back to work you lazy bum";
        } else {
            msg.text = "Welcome traveller";
            // Waits for the reward ad coroutine. If no ad was requested, the energy gained is
            // halved but the cost stays the same.
            yield return rewardAd.Show();
            // halve the benefit if it's not an ad
            if(!rewardAd.adRequested)
                addEnergy /= 2;

            // Full price when the player can afford it.
            if(cost <= gameManager.playerMoney) {
                gameManager.playerMoney -= cost;
                gameManager.playerCurrentEnergy += addEnergy;
                msg.text = "-$" + cost;
            } else if(gameManager.playerMoney >= 2) {
                // Partial purchase: all money is spent and energy scales by money divided by cost.
                // For example, 6 money against a cost of 12 gives a scale of 0.5, so 6 energy
                // becomes 3 (truncated).
                float scale = ((float) gameManager.playerMoney) / cost;
                cost = gameManager.playerMoney;
                gameManager.playerMoney = 0;
                gameManager.playerCurrentEnergy += (int)(addEnergy * scale);
                msg.text = "-$" + cost;
            } else {
                // With less than 2 money, the stay still grants one energy point for nothing.
                gameManager.playerCurrentEnergy++;
                msg.text = "Pauper's Rates";
            }
        }
        // Set on every path, even when energy was already full.
        slept = true;
    }
    public void Hotel() {
        // inHotel stops a second coroutine from starting until DisappearAllHouse clears it.
        if (!inHotel) {
            inHotel = true;
            selectAudio.Play();
            StartCoroutine (showAd());
        }
    }

    public void DisappearAllHouse() {
        inHotel = false;
        selectAudio.Play();
        coinHouseCanvasGroup.alpha = 0;
        coinHouseCanvasGroup.interactable = false;
        coinHouseCanvasGroup.blocksRaycasts = false;
        hotelCanvasGroup.alpha = 0;
        hotelCanvasGroup.interactable = false;
        hotelCanvasGroup.blocksRaycasts = false;
    }

    public void startDigging() {
        slept = false;
        SceneManager.LoadScene("Level1");
    }
}
