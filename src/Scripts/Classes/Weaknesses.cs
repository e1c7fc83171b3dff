/*
 * Pairs an ability type with two doubles, Resist and Evade, as serializable data. The properties
 * read and write the private fields directly with no range checks, and the only constructor
 * requires all three values.
 */
using UnityEngine;
using System;

[Serializable]public class Weakness
{
    private Ability.abilityType type;
    private double resist;
    private double evade;

    public Ability.abilityType Type
    {
        get
        {
            return type;
        }
        set
        {
            type = value;
        }
    }

    public double Resist
    {
        get
        {
            return resist;
        }
        set
        {
            resist = value;
        }
    }

    public double Evade
    {
        get
        {
            return evade;
        }
        set
        {
            evade = value;
        }
    }

    public Weakness(Ability.abilityType Type, double Resist, double Evade)
    {
        type = Type;
        resist = Resist;
        evade = Evade;

    }

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }
}
