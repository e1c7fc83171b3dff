/*
 * Pushes a body along its right direction with a random gust once a countdown runs out, then wraps
 * it back to the left edge to wait again.
 */
using UnityEngine;

public class GustOfWind : MonoBehaviour
{

    public float ChanceOfGust;
    public int MinimumTimeBetweenGust;
    float GustCountDown;
    bool Blowing;
    // Start is called before the first frame update
    void Start()
    {
        GustCountDown = MinimumTimeBetweenGust;
        Blowing = false;
    }

    // Update is called once per frame
    void Update()
    {
        GustCountDown -= Time.deltaTime;

        if (GustCountDown < 0 && !Blowing)
        {
            // Random.Range(0, 100) yields 0 to 99, so ChanceOfGust 25 succeeds a quarter of the
            // time; a miss retries one second later.
            if (UnityEngine.Random.Range(0, 100) < ChanceOfGust)
            {
                Blowing = true;
                GetComponent<Rigidbody2D>().AddForce(gameObject.transform.right * 2000);
            }
            else
            {
                GustCountDown = 1;
            }
        }

        if (transform.position.x > 75)
        {
            transform.position = new Vector3(-75, 0, 0);
            Blowing = false;
            GustCountDown = MinimumTimeBetweenGust;
            GetComponent<Rigidbody2D>().velocity = new Vector3(0, 0, 0);
        }
    }
}
