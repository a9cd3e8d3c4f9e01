using UnityEngine;

/// <summary>
/// Item kinds of the items list, with one display name per kind in the same order.
/// </summary>
public class Constants
{
    public enum ItemId { PetrolBox, Ammo, MedKit, Grenade }
    public static string[] itemName = { "Petrol Box", "Ammo", "Med Kit", "Grenade" };

    public class itemInfo
    {
        public ItemId itemId;
        public int itemCount;
        public string itemName;
        public GameObject item;
    }
}
