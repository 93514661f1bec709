/*
 * Holds one content item: its area, data type, sprite, URL and thumbnail. All values are set once
 * in the constructor and read through getters, with no setters.
 */
using UnityEngine;

public class Content  {

    private string contentarea;
    private string datatype;
    private Sprite content;
    private string contentURL;
    private Sprite thumbnail;

    /// <summary>
    /// No argument is checked, so null strings or sprites are stored as given.
    /// </summary>
    public Content(string contentarea, string datatype, Sprite content, string contentURL, Sprite thumbnail)
    {
        this.contentarea = contentarea;
        this.datatype = datatype;
        this.content = content;
        this.contentURL = contentURL;
        this.thumbnail = thumbnail;
    }

    public string GetContentArea() { return contentarea; }
    public string GetDatatype() { return datatype; }
    public Sprite GetContent() { return content; }
    public string GetContentURL() { return contentURL; }
    public Sprite GetThumbnail() { return thumbnail; }
}
