using UnityEngine;

public partial class PlayerScript
{
    /// <summary>
    /// Puts the equipped wings, body and head on the player, as the shop's preview shows them.
    /// </summary>
    public virtual void GetPlayerParts()
    {
        ShopArrays containerScripts = (ShopArrays)arraysContainer.GetComponent(typeof(ShopArrays));
        // Keys the shop never wrote keep the shop's defaults (ShopScript.CheckPrefs).
        int wings = PlayerPrefs.HasKey("EquipedWings") ? PlayerPrefs.GetInt("EquipedWings") : 0;
        int body = PlayerPrefs.HasKey("EquipedBody") ? PlayerPrefs.GetInt("EquipedBody") : 2;
        int head = PlayerPrefs.HasKey("EquipedHead") ? PlayerPrefs.GetInt("EquipedHead") : 3;
        ((SpriteRenderer)transform.FindChild("LeftWing").GetComponent(typeof(SpriteRenderer))).sprite = containerScripts.playerPartsSprite[wings];
        ((SpriteRenderer)transform.FindChild("RightWing").GetComponent(typeof(SpriteRenderer))).sprite = containerScripts.playerPartsRightSprite[wings];
        ((SpriteRenderer)transform.FindChild("Body").GetComponent(typeof(SpriteRenderer))).sprite = containerScripts.playerPartsSprite[body];
        ((SpriteRenderer)transform.FindChild("Head").GetComponent(typeof(SpriteRenderer))).sprite = containerScripts.playerPartsSprite[head];
        foreach (string wing in new[] { "LeftWing", "RightWing" })
        {
            Vector3 wingPos = transform.FindChild(wing).localPosition;
            wingPos.y = containerScripts.wingsOffset[wings].y;
            transform.FindChild(wing).localPosition = wingPos;
        }
    }
}
