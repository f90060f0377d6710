// Stand-ins for the device plug-ins: the iCloud key-value store (JCloudData, JCloudDocumentError),
// the native alert (NativeAlerts) and the Android toast (UnityAndroidExtras). They keep or print
// what they are given.
using System;
using System.Collections.Generic;

public enum JCloudDocumentError
{
    InvalidPlatform,
    NativeError,
    DocumentNotFound
}

/// <summary>The cloud key-value store, kept in memory.</summary>
public static class JCloudData
{
    static readonly Dictionary<string, object> values = new Dictionary<string, object>();
    public static void SetInt(string key, int value) => values[key] = value;
    public static int GetInt(string key) => values.TryGetValue(key, out object v) && v is int i ? i : 0;
    public static void SetFloat(string key, float value) => values[key] = value;
    public static float GetFloat(string key) => values.TryGetValue(key, out object v) && v is float f ? f : 0f;
}

public static class NativeAlerts
{
    public static void ShowNativeAlert(string message, string button, string title) =>
        Console.WriteLine("Alert \"" + title + "\": " + message + " [" + button + "]");
}

public class UnityAndroidExtras
{
    public static UnityAndroidExtras instance { get; } = new UnityAndroidExtras();
    public void makeToast(string message, int length) => Console.WriteLine("Toast: " + message);
}
