/*
 * Asset that holds the achievement list and persists it as XML in one PlayerPrefs string.
 * SaveASXML serializes the whole list and then sorts it by key. LoadFromXML reads the string back
 * into new objects, seeding it from the asset's own list on the first run. The edit methods save
 * after each change.
 */
using UnityEngine;
using System.Collections.Generic;

using System.Xml;
using System.Xml.Serialization;
using System.Text;
using System.IO;
using System.Linq;

/// <summary>
/// Root wrapper, so the list is written as TAchievement elements under AllAchievements inside
/// TAchievementsInfo.
/// </summary>
[XmlRoot("TAchievementsInfo")]
public class TAchXML
{
    [XmlArray("AllAchievements")]
    [XmlArrayItem("TAchievement")]
    public List<TAchievement> xml_list;


    public TAchXML()
    {

    }
}

public class _achievements_data : ScriptableObject
{
    [SerializeField]
    public List<TAchievement> list_achievements;
    public TAchXML xml_data;

    public bool AddAchievement(TAchievement _ach)
    {
        foreach(TAchievement o_exist in list_achievements)
        {
            if(o_exist.s_key_name == _ach.s_key_name)
            {
                // Keys must be unique: a duplicate is rejected with false and nothing is saved.
                return false;
            }
        }

        list_achievements.Add(_ach);
        SaveASXML();

        return true;
    }

    public bool HasKey(string _key)
    {
        foreach (TAchievement o_exist in list_achievements)
        {
            if (o_exist.s_key_name == _key)
            {

                return true;
            }
        }

        return false;
    }

    public TAchievement GetByKey(string _key)
    {
        foreach (TAchievement o_exist in list_achievements)
        {
            if (o_exist.s_key_name == _key)
            {
                return o_exist;
            }
        }

        // Returns null for an unknown key; callers that dereference the result must handle that.
        return null;
    }

    public void DeleteAch(TAchievement _ach)
    {
        list_achievements.Remove(_ach);
        SaveASXML();
    }

    public void DeleteAll()
    {
        while (list_achievements.Count > 0)
        {
            list_achievements.RemoveAt(0);
        }

        // The key is removed, but SaveASXML below writes it again holding an empty list.
        PlayerPrefs.DeleteKey("TAchivementsSaveData");

        SaveASXML();
    }

    public void ResetAll()
    {
        foreach(TAchievement o_ach in list_achievements)
        {
            o_ach.ResetToInitial();
        }

        SaveASXML();
    }

    public void SaveASXML()
    {
        xml_data = new TAchXML();

        xml_data.xml_list = new List<TAchievement>(list_achievements);

        string output = null;
        MemoryStream mem_stream = new MemoryStream();
        XmlSerializer serializer = new XmlSerializer(typeof(TAchXML));

        XmlTextWriter writer = new XmlTextWriter(mem_stream, Encoding.UTF8);
        
        serializer.Serialize(writer, xml_data);

        output = UTF8ByteArrayToString(mem_stream.ToArray());

        PlayerPrefs.SetString("TAchivementsSaveData", output);

        // Sorting happens after the string is written, so the saved order is the pre-sort order
        // while the in-memory list leaves sorted; e.g. keys c, a become a, c.
        list_achievements = list_achievements.OrderBy(o => o.s_key_name).ToList();
    }

    public void LoadFromXML()
    {
        // On the first run, the asset's authored list is reset to initial values and saved, so the
        // read below finds data.
        if(!PlayerPrefs.HasKey("TAchivementsSaveData"))
        {
            ResetAll();
            SaveASXML();
        }

        string output = PlayerPrefs.GetString("TAchivementsSaveData");

        XmlSerializer serializer = new XmlSerializer(typeof(TAchXML));

        MemoryStream mem_stream = new MemoryStream(StringToUTF8ByteArray(output));

        XmlReaderSettings reader_settings = new XmlReaderSettings();
        // With no resolver, external entities or DTDs referenced by the stored XML are not
        // fetched.
        reader_settings.XmlResolver = null;

        xml_data = serializer.Deserialize(XmlReader.Create(mem_stream, reader_settings)) as TAchXML;

        // Deserialized objects have no data_struct yet; the manager's AddAchievement calls
        // Initialize on each.
        list_achievements = new List<TAchievement>(xml_data.xml_list);

        list_achievements = list_achievements.OrderBy(o => o.s_key_name).ToList();
        
    }

    // Convert a UTF8 Byte Array to a String.
    private string UTF8ByteArrayToString(byte[] characters)
    {
        UTF8Encoding encoding = new UTF8Encoding();
        string constructedString = encoding.GetString(characters);
        return (constructedString);
    }

    // Convert and return a UTF8 encoded ByteArray from the given string
    private byte[] StringToUTF8ByteArray(string pXmlString)
    {
        UTF8Encoding encoding = new UTF8Encoding();
        byte[] byteArray = encoding.GetBytes(pXmlString);
        return byteArray;
    }
}
