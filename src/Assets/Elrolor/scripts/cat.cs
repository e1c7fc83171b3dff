/*
 * Holds a cat's appearance as serializable data: a name, a body type label, and four dictionaries
 * keyed by part name ("head", "tail", "legs1" and so on). These dictionaries give part and pattern
 * indices, plus RGBA colours stored as four-float arrays. The parameterless constructor builds a
 * default cat, while the Color-based constructor converts Unity colours into the float-array form.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Xml.Serialization;

[System.Serializable]
public class cat
{
	private string name;
    public string BodyType;
    private Dictionary<string, int> partType = new Dictionary<string, int>();
    public string Name
    {
        get { return name; }
        set { name = value; }
    }
    private Dictionary<string, int> patternType = new Dictionary<string, int>();
    private Dictionary<string, float[]> patternColor = new Dictionary<string, float[]>();
    private Dictionary<string, float[]> backgroundColor = new Dictionary<string, float[]>();
    public Dictionary<string, int> PartType
    { 
        get { return partType; }
        set { partType = value; }
    }
    public Dictionary<string, int> PatternType
    {
        get { return patternType; }
        set { patternType = value; }
    }
    public Dictionary<string, float[]> PatternColor
    {
        get { return patternColor; }
        set { patternColor = value; }
    }
    public Dictionary<string, float[]> BackgroundColor
    {
        get { return backgroundColor; }
        set { backgroundColor = value; }
    }
    public cat(string name){
		this.name = name;
	}
    public cat()
    {
        this.name = "Nugget";
        this.BodyType = "Normal";
        // Every listed part starts at index 0 with opaque white {1, 1, 1, 1} in both colour maps.
        string[] names = {"head", "body", "tail", "legs1", "legs2", "legs3", "legs4", "ear1", "ear2"};
        for(int i = 0; i < names.Length; i ++){
			partType.Add(names[i], 0);
			patternType.Add(names[i], 0);
			patternColor.Add(names[i], new float[] {1f, 1f, 1f, 1f});
			backgroundColor.Add(names[i], new float[]{1f, 1f, 1f, 1f});
		}
    }
    public cat(string name, Dictionary<string, int> partType, Dictionary<string, int> patternType, Dictionary<string, Color> patternColor, Dictionary<string, Color> backgroundColor){
		this.name = name;
        this.partType = partType;
        // Body index 0, 1 and 2 map to "Normal", "Fat" and "Skinny"; any other index leaves
        // BodyType null, and a partType without a "body" key throws KeyNotFoundException here.
        if(partType["body"] == 0){
            this.BodyType = "Normal";
        }
        else if (partType["body"] == 1){
            this.BodyType = "Fat";
        }
        else if (partType["body"] == 2){
            this.BodyType = "Skinny";
        }
        this.patternType = patternType;
        // Each Color is flattened to {r, g, b, a}, so opaque red becomes {1, 0, 0, 1}; entries go
        // into this object's own initially empty dictionaries, whereas the two index maps above
        // are kept as the same dictionary objects the caller passed.
        foreach (KeyValuePair<string, Color> pair in patternColor)
        {
            this.patternColor.Add(pair.Key, new float[] {pair.Value.r, pair.Value.g, pair.Value.b, pair.Value.a});
        }
        foreach (KeyValuePair<string, Color> pair in backgroundColor)
        {
            this.backgroundColor.Add(pair.Key, new float[] {pair.Value.r, pair.Value.g, pair.Value.b, pair.Value.a});
        }
	}
}
