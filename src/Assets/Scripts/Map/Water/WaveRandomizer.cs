/*
 * Desynchronises water tiles. Each one waits a random 0 to 4 seconds, then fires its Animator's
 * "start" trigger once. When SpriteFlip is set, it also swaps between SpriteA and SpriteB at
 * random intervals of up to one second.
 */
using UnityEngine;

public class WaveRandomizer : MonoBehaviour
{
    private float waveTimer;
    private float flipTimer;
    public Sprite SpriteA;
    public Sprite SpriteB;
    public bool SpriteFlip;

    // Start is called before the first frame update
    void Start()
    {
        this.waveTimer = Random.Range(0f, 4f);
        if (this.SpriteFlip) {
            this.flipTimer = Random.Range(0f, 1f);
        }
    }

    // Update is called once per frame
    void Update()
    {
        // After firing, the timer stays negative, so this block and the trigger never run again.
        if (this.waveTimer >= 0)
        {
            this.waveTimer -= Time.deltaTime;

            if (this.waveTimer < 0)
            {
                this.GetComponent<Animator>().SetTrigger("start");
            }
        }
        if (this.SpriteFlip && this.flipTimer >= 0) {
            this.flipTimer -= Time.deltaTime;

            if (this.flipTimer < 0)
            {
                // Rearming inside the branch keeps flipTimer non-negative, so flipping continues
                // for the object's lifetime.
                this.flipTimer = Random.Range(0f, 1f);
                // Any sprite other than SpriteA, including the starting one, is replaced by
                // SpriteA.
                if (this.GetComponent<SpriteRenderer>().sprite == this.SpriteA)
                {
                    this.GetComponent<SpriteRenderer>().sprite = this.SpriteB;
                }
                else
                {
                    this.GetComponent<SpriteRenderer>().sprite = this.SpriteA;
                }
            }
        }
    }
}
