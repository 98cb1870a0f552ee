using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Same as BombPosition but plays the sitting defuse animation.
/// </summary>
public class BombPositionSit : MonoBehaviour
{
    public GameObject BombLogic;
    public GameObject playerPos;
    public GameObject[] player;
    public GameObject dummyCar,playerCar;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void OnTriggerEnter(Collider other)
    {
        // Collider and renderer are turned off after entry so the trigger fires once per level.
        if (other.tag == "Player")
        {
            player[PlayerPrefs.GetInt("PlayerNo")].transform.position = playerPos.transform.position;
            player[PlayerPrefs.GetInt("PlayerNo")].transform.rotation = playerPos.transform.rotation;
            BombLogic.SetActive(true);
            other.GetComponent<Animator>().SetTrigger("SitDifuse");
            GetComponent<CapsuleCollider>().enabled = false;
            GetComponent<MeshRenderer>().enabled = false;
            BombLogic.transform.parent.GetComponent<Image>().enabled = true;
            dummyCar.transform.position = playerCar.transform.position;
            playerCar.SetActive(false);
            dummyCar.SetActive(true);
        }
    }
}
