using UnityEngine;

/// <summary>
/// The Expression class handles changing the sprite and pose of a gameobject.
/// It can change the expression of a cat, and automatically put the cat back if it gets
/// a maxtime. It also periodically triggers the "sleep" expression while the default expression is shown.
/// </summary>
public class ExpressionHandler : MonoBehaviour {

    public int currentTime, maxTime;
    public float blinkTimer;

    public void CheckTime()
	{
        // A maxTime of 0 means no timeout. Time is counted in calls to CheckTime, not in seconds.
        if (maxTime != 0) {
            currentTime++;
            if (currentTime >= maxTime)
            {
                ChangeExpression("default");
            }
        }      
	}

    public void ChangeExpression(string expression)
    {
        GetComponent<Animator>().SetTrigger(expression);
        maxTime = 0;
        currentTime = 0;
    }

    public void ChangeExpression(string expression, int MaxTime)
    {
        GetComponent<Animator>().SetTrigger(expression);
        maxTime = MaxTime;
        currentTime = 0;
    }

    // Use this for initialization
    void Start()
    {
        // Integer Random.Range excludes the upper bound, so this is 2, 3 or 4 seconds.
        blinkTimer = Random.Range(2, 5);
    }

    // Update is called once per frame
    void Update()
    {
        if (this.GetComponent<SpriteRenderer>().sprite.name == "expression-default")
        {
            blinkTimer = blinkTimer - Time.deltaTime;
            if (blinkTimer <= 0)
            {
                // Random.Range(1, 2) with ints always returns 1, so the sleep ends on the first
                // CheckTime call after it.
                ChangeExpression("sleep", Random.Range(1, 2));
                blinkTimer = Random.Range(2, 5);
            }
        }
    }
}
