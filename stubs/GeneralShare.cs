// Stand-in for the GeneralShare share-sheet plug-in: shareImageWithText prints the title, the text
// and the image size, and keeps the last share in public statics for tests.
using System;
using UnityEngine;

public class GeneralShare
{
    // The last share, for tests.
    public static string LastTitle;
    public static string LastText;
    public static Texture2D LastImage;

    public void shareImageWithText(string title, string text, Texture2D image)
    {
        LastTitle = title;
        LastText = text;
        LastImage = image;
        string size = image == null ? "no image" : image.width + " x " + image.height;
        Console.WriteLine("[Share] " + title + " | " + text + " | " + size);
    }
}
