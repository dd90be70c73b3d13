/*
 * Runs the shop screen on top of the message box. Items come from JSON, left and right pick one of
 * four, and Jump tries to buy the highlighted one. Each purchase checks stock, then an
 * item-specific condition, then price; short-circuit && stops at the first failure, whose message
 * replaces the box text. Purchase counts live in boughtItems, restored in Start from PlayerPrefs
 * keys built from the save file ID and item index, and read or written through getInventory and
 * setInventory. While the shop is open, MesgBox.shopLock keeps Fire2 from closing the box, and
 * Cancel releases it.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class ShopManager : MonoBehaviour
{
    public HealthDisplay healthDisplay;
    public GameObject player;
    public MesgBox mesg;
    /// <summary>
    /// Static, so the parsed list is shared by every instance and replaced whenever any instance
    /// starts.
    /// </summary>
    public static ShopList shopInfo;
    public TextAsset shopjson;

    public int itemNum;
    public int currShopItem;
    private bool canInput;
    public int[] boughtItems;

    public static ShopManager instance;
    void Awake()
    {
        instance = this;
    }
    // Start is called before the first frame update
    void Start()
    {
        shopInfo = fromJson(shopjson.text);
        itemNum = shopInfo.Values.Length;
        currShopItem = 0;
        // Hides the shop at start without changing the message box, though it still calls
        // ShowLifeUI.
        CloseShop(false);

        // Four counts are read whatever the JSON item count; a missing key reads as 0. For save
        // file 2, item 1 reads key "2shopStock_1".
        int[] data=new int[4];

        for (int i = 0; i < data.Length; i++)
        {
           data[i] = PlayerPrefs.GetInt(SaveData.currFileID.ToString() + "shopStock_"+i.ToString());
        }

        // setInventory writes into boughtItems, which must already hold at least four slots.
        setInventory(data);
    }

    public static ShopManager getInstance()
    {
        return instance;
    }

    public void OpenShop()
    {
        mesg.shopLock = true;
        gameObject.SetActive(true);
        currShopItem = 0;
        changeCurrItem();
        // changeCurrItem already set message 10, so this sets it again.
        mesg.changeMessage(10);
    }

    public void CloseShop(bool useText)
    {
        if (useText)
        {
            mesg.shopLock = false;
            mesg.changeMessage(19);
        }

        gameObject.SetActive(false);
        GameManager.getInstance().ShowLifeUI();
    }

    public static ShopList fromJson(string data)
    {
        return JsonUtility.FromJson<ShopList>(data);
    }

// Update is called once per frame
void Update()
    {
        if(Input.GetButtonDown("Jump"))
        {
            // The highlighted index picks the Buy method, so item order in the JSON must match
            // this mapping.
            switch (currShopItem)
            {
                case 0: 
                    BuyCabbage();
                    break;
                case 1: 
                    BuyHeal();
                    break;
                case 2:
                    BuyGoldCarrot();
                    break;
                case 3: 
                    BuyCharge();
                    break;
                default:
                    break;
            }
        }

        if (Input.GetAxisRaw("Horizontal") == 0)
        {
            canInput = true;
        }

        // The index is capped at 3 in code rather than by itemNum.
        if (canInput && Input.GetAxisRaw("Horizontal") > 0 && currShopItem < 3)
        {
            currShopItem++;
            changeCurrItem();
            canInput = false;
        }
        if (canInput && Input.GetAxisRaw("Horizontal") < 0 && currShopItem > 0)
        {
            currShopItem--;
            changeCurrItem();
            canInput = false;
        }

        if (Input.GetButtonDown("Cancel"))
        {
            // CloseShop(true) clears shopLock and shows message 19; the box stays open until Fire2
            // closes it.
            CloseShop(true);
        }
    }

     public bool canAfford(int price)
     {
        // On failure, shows message 11 and returns false so the purchase chain stops.
        if (CarrotCounter.currentCarrots < price)
        {
            mesg.changeMessage(11);
            return false;
        }
        return true;
     }

     public bool canBuyCabbage() 
     {
        // Extra health is refused once max health reaches 5, showing the item's reject message.
        if (PlayerCombat.maxHealth >= 5)
        {
            OpenRejectedText();
            return false;
        }
        return true;
     }

    public bool canBuyCharge()
    {
        if (PlayerUnlocks.hasCharge)
        {
            OpenRejectedText();
            return false;
        }
        return true;
    }

    public bool inStock(int index)
    {
        // Example: with stock 3 and 2 bought, this returns true; with 3 bought, it shows message
        // 14 and returns false.
        if (boughtItems[index] < shopInfo.Values[index].stock)
        {
            return true;
        }
        mesg.changeMessage(14);
        return false;
    }

    public bool needHeal()
    {
        // Healing is refused when health is already at or above max.
        if (PlayerCombat.maxHealth <= PlayerCombat.health)
        {
            OpenRejectedText();
            return false;
        }
        return true;
    }

    public void OpenRejectedText()
    {
        // Uses the highlighted item's reject_id, which matches the Buy method only because Update
        // dispatches by currShopItem.
        mesg.changeMessage(shopInfo.Values[currShopItem].reject_id);
    }

    public void BuyCabbage()
    {
        // Only the first failing check shows its message; an item that is both sold out and too
        // expensive shows message 14, not 11.
        if (inStock(0) && canBuyCabbage() && canAfford(shopInfo.Values[0].price))
        {
                PlayerCombat.maxHealth += 1;
                PlayerCombat.health += 1;
                healthDisplay.addHealth();
                // canAfford ran first, so the carrot count cannot drop below zero here.
                CarrotCounter.currentCarrots -= shopInfo.Values[0].price;
                Debug.Log("more health bought");

                boughtItems[0] += 1;
                mesg.changeMessage(20);

                // The stock text reads currShopItem, which is 0 here when reached from Update.
                SaveData.IncCabbage(GameManager.currentIndex);
                transform.Find("ShopStock/ShopStockText").GetComponent<TextMeshProUGUI>().text = "IN STOCK:\n"+ (shopInfo.Values[currShopItem].stock - boughtItems[currShopItem]).ToString() + "/" + shopInfo.Values[currShopItem].stock.ToString();
        }
    }

    public void BuyCharge()
    {
        if (inStock(3) && canBuyCharge() && canAfford(shopInfo.Values[3].price))
        {
            PlayerUnlocks.activateCharge();
            CarrotCounter.currentCarrots -= shopInfo.Values[3].price;
            Debug.Log("charge bought");

            boughtItems[3] += 1;
            mesg.changeMessage(20);
            transform.Find("ShopStock/ShopStockText").GetComponent<TextMeshProUGUI>().text = "IN STOCK:\n" + (shopInfo.Values[currShopItem].stock - boughtItems[currShopItem]).ToString() + "/" + shopInfo.Values[currShopItem].stock.ToString();
            
        }
    }

    public void BuyHeal()
    {
        if (inStock(1) && needHeal() && canAfford(shopInfo.Values[1].price))
        {
            PlayerCombat.health += 1;
            healthDisplay.heal();
            CarrotCounter.currentCarrots -= shopInfo.Values[1].price;
            Debug.Log("bought heal");
            boughtItems[1] += 1;
            mesg.changeMessage(20);
            transform.Find("ShopStock/ShopStockText").GetComponent<TextMeshProUGUI>().text = "IN STOCK:\n" + (shopInfo.Values[currShopItem].stock - boughtItems[currShopItem]).ToString() + "/" + shopInfo.Values[currShopItem].stock.ToString();
        }
    }

    public void BuyGoldCarrot()
    {
        // No purchase path exists; the gold carrot always shows its reject message.
        OpenRejectedText();
        Debug.Log("todo");
    }

    public void changeCurrItem()
    {
        mesg.changeMessage(10);
        transform.Find("ShopIcon/ShopIconImg").GetComponent<Image>().sprite = Resources.Load<Sprite>(shopInfo.Values[currShopItem].icon);
        transform.Find("ShopItemDesc").GetComponent<TextMeshProUGUI>().text = mesg.getMesg(shopInfo.Values[currShopItem].desc_id);
        // A price of 1 shows "1\nCARROT"; a price of 5 shows "5\nCARROTS".
        transform.Find("ShopPrice/ShopPriceText").GetComponent<TextMeshProUGUI>().text = shopInfo.Values[currShopItem].price.ToString()+ (shopInfo.Values[currShopItem].price==1 ? "\nCARROT" : "\nCARROTS");
        transform.Find("ShopItem/ShopItemText").GetComponent<TextMeshProUGUI>().text = shopInfo.Values[currShopItem].text;
        // Remaining stock over total; stock 3 with 1 bought shows "IN STOCK:\n2/3".
        transform.Find("ShopStock/ShopStockText").GetComponent<TextMeshProUGUI>().text = "IN STOCK:\n" + (shopInfo.Values[currShopItem].stock - boughtItems[currShopItem]).ToString() + "/" + shopInfo.Values[currShopItem].stock.ToString();

        transform.Find("ShopArrowL").gameObject.SetActive(true);
        transform.Find("ShopArrowR").gameObject.SetActive(true);
        // The left arrow is hidden on the first item and the right arrow on the last.
        if (currShopItem == 0)
        {
            transform.Find("ShopArrowL").gameObject.SetActive(false);
        }
        else if (currShopItem == 3)
        {
            transform.Find("ShopArrowR").gameObject.SetActive(false);
        }
    }

    public void BuyCabbage1() //debug do not use
    {
       
            // Skips the stock and health-cap checks, uses a fixed price of 40, and updates neither
            // boughtItems nor the message.
            if (CarrotCounter.currentCarrots >= 40)
            {
                PlayerCombat.maxHealth += 1;
                PlayerCombat.health += 1;
                healthDisplay.addHealth();
                CarrotCounter.currentCarrots -= 40;

            }
            
        }

    public static int[] getInventory()
    {
        // Returns four zeros when there is no shop instance or array yet, so callers always get
        // four counts.
        if (getInstance()==null || getInstance().boughtItems==null)
        {
            return new int[]{ 0,0,0,0};
        }

        // Returns the live array itself, so a caller that changes it changes the shop's counts.
        return getInstance().boughtItems;
    }

    public static void setInventory(int[] vals)
    {
        // Copies vals.Length entries; needs an existing instance whose boughtItems is at least
        // that long.
        for (int i = 0; i < vals.Length; i++)
        {
            getInstance().boughtItems[i] = vals[i];
        }
    }
}
