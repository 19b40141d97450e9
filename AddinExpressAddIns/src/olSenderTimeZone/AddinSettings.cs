/*
 * Per-user settings for the add-in. Sender-to-time-zone assignments are kept in a static list that
 * is loaded lazily from one multi-string registry value under HKCU\Software\<product key>, with
 * each entry in the form "email=zoneID". If that value is missing, they are migrated once from an
 * older XML file in the user's Documents folder. Adding or removing an assignment edits the list
 * in memory and then rewrites the whole value. The view type, pane visibility and highlight count
 * are separate DWORD values under the same key. AddinSettings and CustomTimeZone are the shapes
 * the XmlSerializer reads from the old file.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using AddinExpress.AddIns.Common;
using AddinExpress.AddIns.olSenderTimeZone;
using Microsoft.Win32;
using System.Xml.Serialization;

namespace AddinExpress.AddIns.olSenderTimeZone {
  [ComVisible(false)]
  public class AddinSettings
  {
    /// <summary>
    /// Filled only by XML deserialization of the old file, and then taken over as the live list in
    /// restore.
    /// </summary>
    public List<CustomTimeZone> CustomTimeZones = new List<CustomTimeZone>();

    public AddinSettings()
    {
    }
  }

  /// <summary>
  /// One sender-to-zone assignment. Email is the lookup key and TimeZoneID holds a TimeZoneInfo.ID.
  /// </summary>
  [Serializable]
  [ComVisible(false)]
  public class CustomTimeZone
  {
    public string Email;
    public string TimeZoneID;
    public CustomTimeZone()
    {
    }
    public CustomTimeZone(string email, string timeZoneID)
    {
      this.Email = email;
      this.TimeZoneID = timeZoneID;
    }
  }
  

  [ComVisible(false)]
  public class AddinSettingsNew 
  {
    /// <summary>
    /// Null until the CustomTimeZones getter first runs restore; RemoveDuplicate and
    /// AddCustomTimeZone use this field directly, so they rely on that getter having been read
    /// first.
    /// </summary>
    private static List<CustomTimeZone> customTimeZones;

    /// <summary>
    /// Resolves to &lt;Documents&gt;\Sender's Time Zone for Microsoft
    /// Outlook\custom-time-zones.xml, the location of the old file that restore migrates.
    /// </summary>
    private static string settingsFullFileName
    { 
      get 
      { 
        string SettingsDir = string.Empty;
        #region Translation logic
        #region Translation data
        string productFolderName; // "Sender's Time Zone for Microsoft Outlook"
        string lblSettingsFile; // "custom-time-zones.xml"
        #endregion
        productFolderName = "Sender's Time Zone for Microsoft Outlook";
        lblSettingsFile = "custom-time-zones.xml";
        #endregion
        SettingsDir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), productFolderName);
        return Path.Combine(SettingsDir, lblSettingsFile); 
      }
    }


    /// <summary>
    /// Opens the product key for writing, or creates it if missing. It writes int as DWord, string
    /// as String and string[] as MultiString; a value of any other type writes nothing, although
    /// the key is still created.
    /// </summary>
    private static void setRegistryValue(string keyName, Object val)
    {
      RegistryKey key = null;
      try
      {
        #region Translation logic
        #region Translation data
        string productKeyName; // "Sender's Time Zone for Microsoft Outlook"
        #endregion

        productKeyName = olSenderTimeZone.Localization.strings.ProductProtKey;
        #endregion

        key = Registry.CurrentUser.OpenSubKey("Software\\" + productKeyName, true);
        if (key == null)
          key = Registry.CurrentUser.CreateSubKey("Software\\" + productKeyName);
        if (val is int)
          key.SetValue(keyName, val, RegistryValueKind.DWord);
        else if (val is string)
          key.SetValue(keyName, val, RegistryValueKind.String);
        else if (val is string[])
          key.SetValue(keyName, val, RegistryValueKind.MultiString);
      }
      finally
      {
        if (key != null) key.Close();
        key = null;
      }
    }
    /// <summary>
    /// Returns defaultVal both when the product key is missing and when the named value is absent,
    /// so callers never see null unless they pass null as the default.
    /// </summary>
    private static Object getRegistryValue(string keyName, Object defaultVal)
    {
      RegistryKey key = null;
      try
      {
        #region Translation logic
        #region Translation data
        string productKeyName; // "Sender's Time Zone for Microsoft Outlook"
        #endregion

        productKeyName = olSenderTimeZone.Localization.strings.ProductProtKey;
        #endregion
        key = Registry.CurrentUser.OpenSubKey("Software\\" + productKeyName, true);
        if (key == null)
          return defaultVal;
        Object result = key.GetValue(keyName, defaultVal);
        if (result == null) return defaultVal;
        return result;
      }
      finally
      {
        if (key != null) key.Close();
        key = null;
      }
    }

    /// <summary>
    /// restore always leaves a non-null list, and the second check guarantees a list even if
    /// restore never assigned one.
    /// </summary>
    public static List<CustomTimeZone> CustomTimeZones
    {
      get 
      {
        if (customTimeZones == null)
        {
          restore();
        }

        if (customTimeZones == null)
        {
          customTimeZones = new List<CustomTimeZone>();
        }

        return customTimeZones;
      }
      set
      {
        customTimeZones = value;        
      }
    }
    
    public static SentViewType SentViewType 
    { 
      get
      {
        // An absent value defaults to SentTime; the stored DWORD is cast straight back to the
        // enum.
        return (olSenderTimeZone.SentViewType)(int)getRegistryValue("SentViewType", (int)olSenderTimeZone.SentViewType.SentTime);
      }
      set
      {
        setRegistryValue("SentViewType", (int)value);
      }
    } 
    
    /// <summary>
    /// Finds the first entry whose Email equals the address using a case-sensitive string.Compare,
    /// and removes only that one; exceptions are logged and not rethrown.
    /// </summary>
    public static void RemoveDuplicate(string email)
    {
      try
      {
        int foundIndex = -1;
        foreach (CustomTimeZone item in customTimeZones)
        {
          if (string.Compare(item.Email, email) == 0)
          {
            foundIndex = customTimeZones.IndexOf(item);
            break;
          }
        }

        if (foundIndex != -1)
        {
          customTimeZones.RemoveAt(foundIndex);
        }
      }
      catch (Exception x)
      {
        AddinManager.Logger.AddException("AddinSettingsNew.RemoveDuplicate", x);
      }

      return;
    }
   
    public static void AddCustomTimeZone(TimeZoneInfo customTimeZone, string email)
    {
      try
      {
        RemoveDuplicate(email);
        customTimeZones.Add(new CustomTimeZone(email, customTimeZone.ID));
        // Every change rewrites the whole registry value, so the registry always mirrors the
        // in-memory list after a successful call.
        saveToRegistry();
      }
      catch (Exception x)
      {
        AddinManager.Logger.AddException("AddinSettingsNew.AddCustomTimeZone", x);
      }
    }

    public static void RemoveCustomTimeZone(string email)
    {
      try
      {
        RemoveDuplicate(email);
        saveToRegistry();
      }
      catch (Exception x)
      {
        AddinManager.Logger.AddException("AddinSettingsNew.RemoveCustomTimeZone", x);
      }
    }
    
    private static void saveToRegistry()
    {
      try
      {
        // save to registry
        if (CustomTimeZones == null || CustomTimeZones.Count == 0)
        {
          // An empty list is stored as an empty string rather than deleted, so restore later sees
          // a non-null value and does not retry the XML migration.
          setRegistryValue("CustomTimeZones", String.Empty);
        }
        else
        {
          List<string> timeZoneArray = new List<string>();
          foreach (CustomTimeZone item in CustomTimeZones)
          {
            timeZoneArray.Add(string.Format("{0}={1}", item.Email, item.TimeZoneID));
          }
          setRegistryValue("CustomTimeZones", timeZoneArray.ToArray());
        }
      }
      catch (Exception x)
      {
        AddinManager.Logger.AddException("AddinSettingsNew.saveToRegistry", x);
      }
    }
   
    private static void restore()
    {
      // restore the settings
      try
      {
        // Resetting first means any failure below still leaves an empty, non-null list.
        customTimeZones = new List<CustomTimeZone>();
        object storedValue = getRegistryValue("CustomTimeZones", null);
        // With no value in the registry, fall back to the old XML file and copy its entries into
        // the registry. Any stored value, the empty string of an empty list too, means that was done.
        if (storedValue == null)
        {
          // try to read old file version
          if (Directory.Exists(Path.GetDirectoryName(settingsFullFileName)))
          {
            FileStream _iStream = null;
            try
            {
              // A missing file throws here and lands in the inner catch; the list stays empty, and
              // since nothing is written to the registry, the next restore tries the migration
              // again.
              _iStream = new FileStream(settingsFullFileName, FileMode.Open);
              if (_iStream == null)
              {
                return;
              }

              AddinSettings oldSettings = null;
              XmlSerializer _serializer = new XmlSerializer(typeof(AddinSettings));
              if (_serializer != null)
              {
                // load values from _iStream into an AddinSettings object
                oldSettings = (AddinSettings)_serializer.Deserialize(_iStream);
                _iStream.Close();
                _iStream = null;
                _serializer = null;
              }

              if (oldSettings == null)
              {
                return;
              }

              customTimeZones = oldSettings.CustomTimeZones;
              // customTimeZones is already non-null here, so the CustomTimeZones getter inside
              // saveToRegistry does not call restore again.
              saveToRegistry();
            }
            catch
            {
              if (_iStream != null) _iStream.Close();
            }
          }
        }
        else if (storedValue is string[])
        {
          foreach (string item in (string[])storedValue)
          {
            // The zone ID follows the last "=", as an address may hold one too.
            int separator = item.LastIndexOf('=');
            if (separator > 0 && separator < item.Length - 1)
            {
              customTimeZones.Add(new CustomTimeZone(item.Substring(0, separator), item.Substring(separator + 1)));
            }
          }
        }
      }
      catch (Exception x)
      {
        AddinManager.Logger.AddException("AddinSettingsNew.restore", x);
      }
    }
   
    public static bool PaneVisible
    {
        get
        {
            // Only a stored 1 counts as visible; a missing value reads as 0 and so as hidden.
            return ((int)getRegistryValue("PaneVisible", 0) == 1);
        }
        set
        {
            setRegistryValue("PaneVisible", value ? 1 : 0);
        }
    }

    public static int HighlightsCount
    {
        get
        {
            // A missing value reads as 0.
            return (int)getRegistryValue("HighlightsCount", 0);
        }
        set
        {
            setRegistryValue("HighlightsCount", value);
        }
    }

  }

}
