using UnityEngine;

public partial class PlayerScript
{
    /// <summary>
    /// Puts the equipped wings, body and head on the player, as the shop's preview shows them.
    /// </summary>
    public virtual void GetPlayerParts()
    {
        ShopArrays containerScripts = arraysContainer.GetComponent<ShopArrays>();
        // Keys the shop never wrote keep the shop's defaults (ShopScript.CheckPrefs).
        int wings = PlayerPrefs.HasKey("EquipedWings") ? PlayerPrefs.GetInt("EquipedWings") : 0;
        int body = PlayerPrefs.HasKey("EquipedBody") ? PlayerPrefs.GetInt("EquipedBody") : 2;
        int head = PlayerPrefs.HasKey("EquipedHead") ? PlayerPrefs.GetInt("EquipedHead") : 3;
        transform.FindChild("LeftWing").GetComponent<SpriteRenderer>().sprite = containerScripts.playerPartsSprite[wings];
        transform.FindChild("RightWing").GetComponent<SpriteRenderer>().sprite = containerScripts.playerPartsRightSprite[wings];
        transform.FindChild("Body").GetComponent<SpriteRenderer>().sprite = containerScripts.playerPartsSprite[body];
        transform.FindChild("Head").GetComponent<SpriteRenderer>().sprite = containerScripts.playerPartsSprite[head];
        foreach (string wing in new[] { "LeftWing", "RightWing" })
        {
            Vector3 wingPos = transform.FindChild(wing).localPosition;
            wingPos.y = containerScripts.wingsOffset[wings].y;
            transform.FindChild(wing).localPosition = wingPos;
        }
    }
}
