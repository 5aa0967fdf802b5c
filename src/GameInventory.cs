using UnityEngine;

/// <summary>
/// A weapon as the inventory lists it in the Inspector.
/// </summary>
[System.Serializable]
public class WeaponInformation
{
    public string weaponName;
    public int price;
    /// <summary>
    /// Equipped as the PrimaryWeapon when true, else as the SecondaryWeapon.
    /// </summary>
    public bool primary;
}

/// <summary>
/// Browses, buys and equips the weapons; the selection, buys and equipped weapons are saved by index.
/// </summary>
public class GameInventory : MonoBehaviour
{
    public static GameInventory instance;
    public WeaponInformation[] allWeaponInformation;

    void Awake()
    {
        instance = this;
    }

    public int SelectedWeapon()
    {
        return PlayerPrefs.GetInt(StaticKey.LastWeaponSelectInInventory, 0);
    }

    /// <summary>
    /// The key has the weapon index in front, e.g. "2ItemBuyStatus".
    /// </summary>
    public bool IsBought(int index)
    {
        return PlayerPrefs.GetInt(index + StaticKey.ItemBuyStatus, 0) == 1;
    }

    public void NextInventoryWeapon()
    {
        SelectWeapon(SelectedWeapon() + 1);
    }

    public void PreviousInventoryWeapon()
    {
        SelectWeapon(SelectedWeapon() - 1 + allWeaponInformation.Length);
    }

    void SelectWeapon(int index)
    {
        PlayerPrefs.SetInt(StaticKey.LastWeaponSelectInInventory, index % allWeaponInformation.Length);
        UpdateUI.instance.GameInventoryScreenUI();
    }

    public void ItemBuyFromInventory()
    {
        int index = SelectedWeapon();
        int cash = PlayerPrefs.GetInt(StaticKey.Cash, 0);
        if (IsBought(index) || cash < allWeaponInformation[index].price)
        {
            FindObjectOfType<Menu>().GoToPopUpFaildScreen();
            return;
        }

        PlayerPrefs.SetInt(StaticKey.Cash, cash - allWeaponInformation[index].price);
        PlayerPrefs.SetInt(index + StaticKey.ItemBuyStatus, 1);
        FindObjectOfType<Menu>().GoToPopUpSuccessfulScreen();
    }

    public void ItemUseFromInventory()
    {
        int index = SelectedWeapon();
        if (!IsBought(index))
        {
            return;
        }

        PlayerPrefs.SetInt(allWeaponInformation[index].primary ? StaticKey.PrimaryWeapon : StaticKey.SecondaryWeapon, index);
        UpdateUI.instance.GameInventoryScreenUI();
    }
}
