using UnityEngine;

/// <summary>
/// The level's coins are its children. A coin that the player's kart reaches is taken and counted
/// in the kart's coins.
/// </summary>
public class CoinsManager : MonoBehaviour
{
    KartPlayer player;

    [SerializeField]
    float reach = 1.5f;

    /// <summary>
    /// How many coins the level holds, taken or not.
    /// </summary>
    public int Coins { get { return transform.childCount; } }

    void Start()
    {
        player = PersistentFinder.Get<KartPlayer>();
    }

    void FixedUpdate()
    {
        for (int i = 0; i < transform.childCount; i++)
        {
            GameObject coin = transform.GetChild(i).gameObject;

            if (coin.activeSelf && (coin.transform.position - player.transform.position).magnitude <= reach)
            {
                coin.SetActive(false);
                player.coins++;
            }
        }
    }
}
