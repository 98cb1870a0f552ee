using UnityEngine;
using UnityEngine.UI;

public class BombPosition : MonoBehaviour
{
    public GameObject BombLogic;
    public GameObject playerPos;
    public GameObject[] player;
    public GameObject dummyCar, playerCar;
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
        if (other.tag == "Player")
        {
            player[PlayerPrefs.GetInt("PlayerNo")].transform.position = playerPos.transform.position;
            player[PlayerPrefs.GetInt("PlayerNo")].transform.rotation = playerPos.transform.rotation;
            BombLogic.SetActive(true);
            other.GetComponent<Animator>().SetTrigger("StandDifuse");
            // Turning off the collider and renderer keeps the trigger from firing again and hides
            // the marker.
            GetComponent<CapsuleCollider>().enabled = false;
            GetComponent<MeshRenderer>().enabled = false;
            BombLogic.transform.parent.GetComponent<Image>().enabled = true;
            dummyCar.transform.position = playerCar.transform.position;
            playerCar.SetActive(false);
            dummyCar.SetActive(true);
        }
    }
}
