using UnityEngine;

/// <summary>
/// Note. This is an interface for Note objects.
/// </summary>
public interface INote
{
    /// <summary>
    /// A note exposes only strings: name, body text and image reference.
    /// </summary>
    string getName();
    string getBody();
    string getImage();
}
