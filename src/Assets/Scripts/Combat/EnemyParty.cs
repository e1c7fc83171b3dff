/*
 * Describes an encounter group: a name, a frequency and the member names as strings, all readable
 * and replaceable through properties.
 */
using System.Collections.Generic;
using UnityEngine;

public class EnemyParty
{
    string partyName;
    float partyFrequency;
    List<string> partyMembers = new List<string>();
    
    public EnemyParty(string PartyName, float PartyFrequency, List<string> PartyMembers) {
        partyName = PartyName;
        partyFrequency = PartyFrequency;
        // The caller's list is stored by reference, not copied, so later changes to it show
        // through PartyMembers.
        partyMembers = PartyMembers;
    }

    public string PartyName {
        get { return partyName; }
        set { partyName = value; }
    }

    public float PartyFrequency {
        get { return partyFrequency; }
        set { partyFrequency = value; }
    }

    public List<string> PartyMembers {
        get { return partyMembers; }
        set { partyMembers = value; }
    }

    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
