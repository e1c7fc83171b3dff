/*
 * Holds a battle's outcome: victory flag, experience, currency and item names, all set through the
 * constructor.
 */
using System.Collections.Generic;
using UnityEngine;

public class BattleReward
{
    public bool victory;
    public int experience;
    public int currency;
    public List<string> items = new List<string>();

    public BattleReward(bool Victory, int Experience, int Currency, List<string> Items)
    {
        currency = Currency;
        experience = Experience;
        victory = Victory;
        // The caller's list replaces the default one, so later changes to either are seen by both.
        items = Items;
    }

	void Start ()
	{
		
	}
	
	void Update ()
	{
		
	}
}
