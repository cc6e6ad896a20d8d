/*
 * Loads and saves text by relative path. It looks first under persistentDataPath/Resources/, then
 * falls back to a built-in TextAsset loaded by the path without its extension. LoadText returns a
 * StreamReader for a stored file, a StringReader for an asset, or null when neither exists.
 * SaveStream creates the folder if needed and overwrites the file. The two serialize helpers wrap
 * these with LitJson.
 */
using UnityEngine;

using System;
using System.Collections.Generic;
using System.IO;

using LitJson;

public sealed class ResourceManager
{
    private static string _resourcesPath = Application.persistentDataPath + "/Resources/";

    public static bool FileExists(string filePath)
    {
        string path = _resourcesPath + filePath;
        // Removing from the last '.' strips the extension, as Resources.Load expects:
        // "levels/one.json" becomes "levels/one". A path with no dot throws, because LastIndexOf
        // returns -1.
        string downloadFile = filePath.Remove(filePath.LastIndexOf('.'));
        
        return File.Exists(path) || Resources.Load(downloadFile, typeof(TextAsset)) != null;
    }

    // Use this for loading other data (ex: xml, etc)
    public static TextReader LoadText(string filePath)
    {
        TextReader text = null;
        string path = _resourcesPath + filePath;

        if(File.Exists(path))
        {
            text = new StreamReader(path);
        }

        if(text == null)
        {
            string downloadFile = filePath.Remove(filePath.LastIndexOf('.'));
            TextAsset ta = (TextAsset)Resources.Load(downloadFile, typeof(TextAsset));
            if (ta != null)
            {
                text = new StringReader(ta.text);
            }
        }
        
        return text;
    }

    // Use this for saving other data (ex: xml, etc)
    public static StreamWriter SaveStream(string filePath)
    {
        StreamWriter stream = null;
        FileInfo file = new FileInfo(_resourcesPath + filePath);

        if(file.Exists)
        {
            // false means overwrite, not append.
            stream = new StreamWriter(_resourcesPath + filePath, false);
        }
        else
        {
            // Creates any missing parent folders before the file.
            file.Directory.Create();
            stream = file.CreateText();
        }

        return stream;
    }

    // Use this to deserialize a textfile into a structure
    public static T DeserializeFromTextFile<T>(string path)
    {
        T properties = default(T);
        using (TextReader textReader = LoadText(path))
        {
            // A missing file yields default(T), which is null for a class type.
            if(null == textReader)
                return default(T);

            string text = textReader.ReadToEnd();
            properties = JsonMapper.ToObject<T>(text);
        }

        return properties;
    }

    // Use this to serialize a structure into a textfile
    public static bool SerializeToTextFile(string path, object obj)
    {
        using (TextWriter textWriter = SaveStream(path))
        {
            if(null == textWriter)
                return false;
            
            JsonMapper.ToJson(obj, new JsonWriter(textWriter));
        }
        
        return true;
    }
}
