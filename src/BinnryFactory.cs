/*
 * Deep-copies and encodes objects by running them through BinaryFormatter and Base64.
 * GetObjectClone chains SerializeObject and DeserializeObject, so a clone only succeeds for types
 * BinaryFormatter can serialize. The byte-array helpers do Base64 conversion only.
 */
using System;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

public class BinnryFactory
{
    public static T GetObjectClone<T>(T serializeObj)
    {
        // The copy comes from a full serialize/deserialize round trip, so every reachable object
        // is duplicated.
        string base64String = SerializeObject<T>(serializeObj);

        return DeserializeObject<T>(base64String);
    }

    public static string SerializeObject<T>(T serializeObj)
    {
        string result = string.Empty;

        var memStream = new MemoryStream();
        var binFormatter = new BinaryFormatter();

        try
        {
            binFormatter.Serialize(memStream, serializeObj);
            result = Convert.ToBase64String(memStream.ToArray());
        }
        catch (SerializationException e)
        {
            Console.WriteLine("Failed to serialize. Reason: " + e.Message);
            // The failure is logged and then rethrown, so callers still see the exception and
            // never get an empty result.
            throw;
        }
        finally
        {
            // Runs on success and on failure, so the stream is always closed.
            memStream.Close();
        }

        return result;
    }

    public static string Serialize(byte[] buffer)
    {
        return Convert.ToBase64String(buffer);
    }

    public static byte[] Deserialize(string base64String)
    {
        return Convert.FromBase64String(base64String);
    }

    public static T DeserializeObject<T>(string base64String)
    {
        IFormatter formatter;

        using (var objStream = new MemoryStream(Convert.FromBase64String(base64String)))
        {
            formatter = new BinaryFormatter();
            // Throws InvalidCastException if the stored object is not a T, and FormatException if
            // the input is not valid Base64.
            T deserializeObj = (T)formatter.Deserialize(objStream);

            return deserializeObj;
        }
    }
}
