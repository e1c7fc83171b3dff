/*
 * Defines the readable notes in the game and a factory that builds them from a string key. Each
 * note is a subclass of the abstract Note whose constructor fills the three public fields Name,
 * Body and Image, and the getters hand these out through the INote type. ConcreteNote.GetNote maps
 * a key to a new instance; the key is the class name, not the displayed Name. Each call yields a
 * separate object, and unknown keys fall back to FortPawprintOrders.
 */
using UnityEngine;

/// <summary>
/// Holds the shared data and getters; it is abstract, so notes exist only as the subclasses below,
/// each of which sets every field in its constructor.
/// </summary>
[System.Serializable]
public abstract class Note : INote
{
    /// <summary>
    /// Displayed title; it can differ from the factory key, as with "Fort Pawprint Orders" under
    /// key FortPawprintOrders, so passing a title back to GetNote would hit the default case.
    /// </summary>
    public string Name;
    /// <summary>
    /// Full text; every body in this file starts with a newline and uses newline characters for
    /// line breaks, with blank lines between paragraphs.
    /// </summary>
    public string Body;
    /// <summary>
    /// A key string rather than an asset; the notes here use "Page", "Book" or "Scrap".
    /// </summary>
    public string Image;

    /// <summary>
    /// The getters return the fields as they are, so a caller sees whatever the constructor or any
    /// later assignment to the public fields left there.
    /// </summary>
    public string getName()
    {
        return Name;
    }

    public string getBody()
    {
        return Body;
    }

    /// <summary>
    /// Returns only the Image key; turning it into a picture happens outside this class.
    /// </summary>
    public string getImage()
    {
        return Image;
    }
}

/// <summary>
/// Returned only for the exact key "Placeholder"; unknown keys get FortPawprintOrders instead.
/// </summary>
[System.Serializable]
public class Placeholder : Note
{
    /// <summary>
    /// Sets the same three fields as every other note and nothing else.
    /// </summary>
    public Placeholder()
    {
        Name = "Placeholder";
        Body = "\nWhoa, you shouldn't have this.\n";
        Image = "Page";
    }
}


/// <summary>
/// Also the default result of GetNote, so any unmatched or null key produces this note.
/// </summary>
[System.Serializable]
public class FortPawprintOrders : Note
{
    /// <summary>
    /// Uses the "Page" image like Placeholder, and its body separates paragraphs with space-padded
    /// blank lines rather than bare double newlines.
    /// </summary>
    public FortPawprintOrders()
    {
        Name = "Fort Pawprint Orders";
        Body = "\nFrom the Pen of the Irresistable Queen Clawdia, \n \nYou Brave Catmandos are hereby entrusted to a cause most paramount to the safety and security of the Cat Kingdom we all love. \n \nThere are harrowing reports of dogs in the vicinity of Trout Lake, a fish source most dear to the Kingdom, and indeed my own self. Were the fish supply to be interrupted, the very foundations upon which we have built our society risk catastrophic collapse. Your friends, your family, yourself, would surely all suffer dearly. \n \nThus, you are charged to, under the command of the seasoned and trustworthy Sergeant Fluffles, investigate this dog insurgency, and use all means necessary to put it down. \n \nFailure to put this matter to rest means excommunication! \n \nAND official confiscation of your toy hordes. \n \nFor my Honour and Glory, \nYours faithfully, \nQueen Clawdia, Cat Queen\n";
        Image = "Page";
    }
}

/// <summary>
/// The only note here whose Image is "Book".
/// </summary>
[System.Serializable]
public class FightLikeACat : Note
{
    public FightLikeACat()
    {
        Name = "Fight Like A Cat";
        Body = "\nHere are the basics of combat all cats should know. \n\nThere are two broad category of Actions cats can take when fighting: the basic attacks of Bite, Scratch, and Pounce, and the more sophisticated Mewgic.\n\nEach type of enemy is more vulnerable to one of these attacks than the other. You'll have to find out which, but you'll notice two things when you get it right. The best attack just feels right — and you'll find you recover more Effort. The enemy will also be Exposed a lot faster. Experiment to discover the best strategy!\n\nMewgic Actions are more complicated, and produce a variety of effects from boosted damage, ongoing status ailments, healing, and buffing.\n\nYou'll also have to defend against enemy attacks. You can Dodge, Guard, and Parry. You'll need to keep track of enemy stances to defend effectively. A Balanced enemy is best Guarded, a Cautious enemy is easily dodged, and a Reckless enemy is open to Parry. Enemies have a preferred approach, but watch out when their friends are down!\n\nThere's so much more to battling! Talk to friends and seek out more books!\n";
        Image = "Book";
    }
}

/// <summary>
/// This note and every one after it use the "Scrap" image.
/// </summary>
[System.Serializable]
public class CoriandersBlend : Note
{
    public CoriandersBlend()
    {
        Name = "Coriander's Blend";
        Body = "\nHello hello these are my TEA SECRETS DO NOT SHARE \n\nAlright the best tea is made, first of all, with water yes yes\n\nThen pick a certain blend of herbs from the woods \n\nJust um, just pick the colourful ones of course \n\nPurple is tasty and mild, yellow is bitter like my soul \n\nRed is spicy but red with black makes me feel funny it's good yes \n\nSergeant just likes green, boring! Oh well. \n\nMake water hot, put herbs in, take out \n\nMaybe milk \n\nNote to self: find milk\n";
        Image = "Scrap";
    }
}

[System.Serializable]
public class ShopScript : Note
{
    public ShopScript()
    {
        Name = "Shop Script";
        // The backslash-quote sequences in this body are C# escapes and show as ordinary double
        // quotes in the text.
        Body = "\nHas this ever happened to you?\n\nYou're out with your favourite cat pal and they say \"Boy, wish I had some ice cream about now.\" \n\nBUT YOU DON'T HAVE ANY ICE CREAM \n\nAND YOU DON'T KNOW HOW TO MAKE ICE CREAM \n\nAnd yet, you've got all these useless shiny things you've been collecting. Hi, I'm Promo, and I've developed a revolutionary way of converting those shinies into things you really want, like ice cream. \n\nWant to know more? PRESENTING: THE SHOP \n";
        Image = "Scrap";
    }
}

[System.Serializable]
public class ReginaldsDreamDiary : Note
{
    public ReginaldsDreamDiary()
    {
        Name = "Reginald's Dream Diary";
        Body = "\nFishday\n\ni was a moose. dunno what a moose is, but i know i was one. intrigued. further research required \n\nTwelveday \n\ndreamt coriander made me tea, then when i woke up, coriander was there with tea. hypothesis: dreaming things makes them happen \n\nReginalday \n\ni was me, but also not me. there were seven of me. i was the universe \n\nSmoresday \n\nate so much i dreamt of enormous amounts of fur. do recommend \n\n";
        Image = "Scrap";
    }
}

/// <summary>
/// FetchNotesPage1 to FetchNotesPage5 are separate classes with matching keys, and their titles
/// number them Page 1 to Page 5.
/// </summary>
[System.Serializable]
public class FetchNotesPage1 : Note
{
    public FetchNotesPage1()
    {
        Name = "Fetch's Notes: Page 1";
        Body = "\nJust arrived in what they call the \"Whisker Woods\". I ain't seen this many cats since The Good Boys tried makin' contact with that group up in Neverwalk.\n\nAnywho, I did track Lowpaw to this here region, and I reckon he'll be given those poor cats grief sooner or later. Hope I can make contact and bring him back to the Farm 'fore that happens. \n\nAfter all, I do got some mighty sensitive news for ol' Lowpaw, and sooner he knows, the sooner my conscience can rest.";
        Image = "Scrap";    
    }
}

[System.Serializable]
public class FetchNotesPage2 : Note
{
    public FetchNotesPage2()
    {
        Name = "Fetch's Notes: Page 2";
        Body = "\nGot a glimpse of Lowpaw yesterday, but I don't reckon this ol' pardner will have more'n a pizzle of a chance of gettin' through to him.\n\nSeems it's too late for 'im, all things considered. Boy's gone lost it. Hooked hisself up to a dang battery and shootin' lightnin' through the trees.\n\nAin't no one more sorry than me that things turned out this way, but this ain't Lowpaw no longer. This is Barkplug, he says, and he's strayed from the path of The Good Boys. Sure as a frisbee's caught, he's a Stray.";
        Image = "Scrap";
    }
}

[System.Serializable]
public class FetchNotesPage3 : Note
{
    public FetchNotesPage3()
    {
        Name = "Fetch's Notes: Page 3";
        Body = "\nWell, must as I may personally feel Barkplug's too far gone, The Ancient Code is clear on one thing: a Good Boy don't go leavin' a pardner behind. I at least gotta try.\n\nHe ain't gonna hear what I got to say, I tell you what. But if a Good Boy's gonna become a Stray, I owe it to the Farm to give it my best shot.\n\nI been studying Barkplug's movements. He's started settin' up electric fences that operate durin' the day, knocked out the bridges the cats put up across the creeks, and prowls around the woods at night. I ain't fully sure what his plan is, but he's teamed up with a couple a' outlaw labradors. \n\nMaybe I oughtta watch those two. Might be I can reach out to 'em without alerting my old pardner to my here presence.";
        Image = "Scrap";
    }
}

[System.Serializable]
public class FetchNotesPage4 : Note
{
    public FetchNotesPage4()
    {
        Name = "Fetch's Notes: Page 4";
        Body = "\nI just got outta a scrape with those two there labradors. Labradolt and Fabrador are their names, and boy, y'all know that didn't go well.\n\nLabradolt's dumber than a pigeon crossed with a fish. Fabrador claims to be the smart one, but I gotta question the intelligence of a fella who'd pal around with his there pardner. \n\nAnyhow, I approached the two of 'em near that lake the cats have set up camp at, and cordially introduced myself as any gentleman Good Boy would: \"Howdy\". Now, they darn near jumped outta their fur when they heard me. Demanded to know who I was. If I was working with some other dog they call \"Alpha\". I don't know nothin' 'bout that, and so I told 'em.One thing led to another, and alls of a sudden y'all's favourite Good Boy ends up in a lil' scuffle. I roughed 'em up without much of a heckin', and went on my way. This ain't no way to get through to Barkplug, and to make matters worse, Barkplug most certainly knows I'm here now.This ain't gonna make sharin' the news from the Farm any easier.";
        Image = "Scrap";
    }
}

[System.Serializable]
public class FetchNotesPage5 : Note
{
    public FetchNotesPage5()
    {
        Name = "Fetch's Notes: Page 5";
        Body = "\nJust as I thought, Barkplug knows I'm here. Last three nights, he's been a galavantin' through the Whisker Woods, yellin' my good name all a'tauntin'-like. Shootin' them lightnin' bolts meant to scare me somethin' good.\n\nThing is, Barkplug's a Stray, and I'm a Good Boy. I got my duty, and sure as a cat's got claws, I'ma gon' fulfil it. \n\nTonight, I'll be waitin' for him. Near that there burned out vehicle. Can't say whether I'll succeed, but y'all best believe the Ancient Code will be honoured this day.";
        Image = "Scrap";
    }
}

/// <summary>
/// As with the Fetch pages, key and class name match, but the title adds an apostrophe, so only the
/// key form reaches this class through GetNote.
/// </summary>
[System.Serializable]
public class BarkplugsPlans : Note
{
    public BarkplugsPlans()
    {
        Name = "Barkplug's Plans";
        Body = "\nThe battery is the key.\n\nEver since I left the Farm, I've been looking for a way to grow my strength. But there's always someone stronger. As I've learned more about the world and the dogs within it, I've heard stories of an enormously powerful leader called Alpha. Even had a couple of run-ins with his thugs. \n\nOne thing was made clear to me. If I wanted to be an independent, domineering force all of my own, I'd need something that set me apart beyond brute strength. \n\nAnd that's when the gods chose me. Gave me a higher calling. No honouring misremembered ancient codes. No selfish empire-building. Instead, a holy subjugation to the will of the gods. \n\nMy first target will be the cats on the lake, and through the intelligence we gather there, the Cat Kingdom itself.";
        Image = "Scrap";
    }
}

[System.Serializable]
public class TheCorvidCommonwealth : Note
{
    public TheCorvidCommonwealth()
    {
        Name = "The Corvid Commonwealth";
        Body = "\n Get away!\n\nBy order of King Jetfeather, the land route to the Corvid Commonwealth is hereby CLOSED \n\nWhy? NONE OF YOUR BUSINESS. STAY OUT. \n\n";
        Image = "Scrap";
    }
}

    
    
    
    


// Abstract factory so I can put the creation stuff into a separate file

public abstract class NoteFactory
{
    /// <summary>
    /// Returns an INote for a key, so callers depend only on this abstract type and not on the
    /// concrete note classes.
    /// </summary>
    public abstract INote GetNote(string Name);
}

/// <summary>
/// The single concrete factory; it keeps no state, so one instance can serve every lookup.
/// </summary>
public class ConcreteNote : NoteFactory
{
    /// <summary>
    /// Runs the switch below on every call with no cache or registry, so adding a note means adding
    /// both a class and a case here.
    /// </summary>
    public override INote GetNote(string Name)
    {
        // Keys are matched exactly and case-sensitively against the class names. For example
        // "FetchNotesPage3" returns a new FetchNotesPage3, while "fetchnotespage3" or "Fetch's
        // Notes: Page 3" falls to the default.
        switch (Name) {
            // Each case builds a fresh object, so changing a returned note's fields does not
            // affect later calls.
            case "Placeholder":          return new Placeholder();
            case "FortPawprintOrders":         return new FortPawprintOrders();
            case "FightLikeACat":         return new FightLikeACat();
            case "CoriandersBlend":        return new CoriandersBlend();
            case "ShopScript":        return new ShopScript();
            case "ReginaldsDreamDiary":        return new ReginaldsDreamDiary();

            case "FetchNotesPage1":        return new FetchNotesPage1();
            case "FetchNotesPage2":        return new FetchNotesPage2();
            case "FetchNotesPage3":        return new FetchNotesPage3();
            case "FetchNotesPage4":        return new FetchNotesPage4();
            case "FetchNotesPage5":        return new FetchNotesPage5();

            case "BarkplugsPlans":        return new BarkplugsPlans();
            case "TheCorvidCommonwealth":        return new TheCorvidCommonwealth();

            // The fallback is FortPawprintOrders, not Placeholder, and a null Name also lands here
            // because a switch on a null string matches no case.
            default: return new FortPawprintOrders();
        }
    }
}
