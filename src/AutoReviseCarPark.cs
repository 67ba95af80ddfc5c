/*
 * Moves this object once, at start, to one of two fixed positions: the city position when it is
 * nearer the object named Rubbish_Ctiy than the one named Rubbish_Country, otherwise the country
 * position.
 */
using UnityEngine;

public class AutoReviseCarPark : MonoBehaviour {

    Transform Rubbish_ctiy;
    Transform Rubbish_country;
    private Vector3 ctiypos = new Vector3(-758.76f, 20.56f, 547.36f);
    private Vector3 countrypos = new Vector3(292.47f, 42.14f, -245.75f);
    // Use this for initialization
    void Start () {
        Rubbish_ctiy = GameObject.Find("Rubbish_Ctiy").transform;
        Rubbish_country = GameObject.Find("Rubbish_Country").transform;
        AutoResvise();
    }

    void AutoResvise() {
        // Strict comparison, so equal distances pick the country position.
        if (Vector3.Distance(Rubbish_ctiy.position, transform.position) < Vector3.Distance(transform.position, Rubbish_country.position)) {
            transform.position = ctiypos;
            
        }
        else {
            transform.position = countrypos;

        }
        Debug.Log("修正位置完毕");
    }
	
	// Update is called once per frame
	void Update () {
	
	}
}
