// Stands in for BayatGames.SaveGameFree: one JSON file per key under
// Application.persistentDataPath/SaveGame (file names are the escaped keys), values loaded back with
// their types; Unity structs (Color, Vector3, ...) as their float fields. No encryption, no
// encoders, no custom serializers, no web storage. SaveCallback is raised after each Save.
using System;
using System.IO;
using System.Reflection;
using System.Text;
using System.Text.Json;
using System.Text.Json.Serialization;
using UnityEngine;

namespace BayatGames.SaveGameFree.Serializers { public interface ISaveGameSerializer { } }
namespace BayatGames.SaveGameFree.Encoders { public interface ISaveGameEncoder { } }

namespace BayatGames.SaveGameFree
{
    public enum SaveGamePath { PersistentDataPath }

    public delegate void SaveHandler(object obj, string identifier, bool encode, string password,
        Serializers.ISaveGameSerializer serializer, Encoders.ISaveGameEncoder encoder, Encoding encoding, SaveGamePath path);

    public static class SaveGame
    {
        public static event SaveHandler SaveCallback;

        static readonly JsonSerializerOptions options = new JsonSerializerOptions
        {
            NumberHandling = JsonNumberHandling.AllowNamedFloatingPointLiterals,
            Converters = { new UnityStructConverter() }
        };

        /// <summary>
        /// Host.onReset drops every SaveCallback subscriber here; the public SaveGame class has no
        /// such reset and keeps its subscribers.
        /// </summary>
        static SaveGame() { Host.onReset += () => SaveCallback = null; }

        static string Folder { get { return Path.Combine(Application.persistentDataPath, "SaveGame"); } }
        static string FileOf(string key) { return Path.Combine(Folder, Uri.EscapeDataString(key) + ".json"); }

        public static void Save<T>(string identifier, T obj)
        {
            Directory.CreateDirectory(Folder);
            File.WriteAllText(FileOf(identifier), JsonSerializer.Serialize(obj, options));
            // The callback always reports encode false, an empty password and a null serializer
            // and encoder, whereas the public class passes the settings the save actually used.
            SaveCallback?.Invoke(obj, identifier, false, "", null, null, Encoding.UTF8, SaveGamePath.PersistentDataPath);
        }

        public static T Load<T>(string identifier) { return Load(identifier, default(T)); }

        public static T Load<T>(string identifier, T defaultValue)
        {
            string file = FileOf(identifier);
            return File.Exists(file) ? JsonSerializer.Deserialize<T>(File.ReadAllText(file), options) : defaultValue;
        }

        public static bool Exists(string identifier) { return File.Exists(FileOf(identifier)); }

        public static void Delete(string identifier) { if (Exists(identifier)) File.Delete(FileOf(identifier)); }

        public static void DeleteAll() { if (Directory.Exists(Folder)) Directory.Delete(Folder, true); }

        // Writes a UnityEngine struct as an object of its public float fields (x, y, z / r, g, b, a).
        class UnityStructConverter : JsonConverterFactory
        {
            public override bool CanConvert(Type t) { return t.IsValueType && !t.IsPrimitive && !t.IsEnum && t.Namespace == "UnityEngine"; }

            public override JsonConverter CreateConverter(Type t, JsonSerializerOptions o)
            {
                return (JsonConverter)Activator.CreateInstance(typeof(Fields<>).MakeGenericType(t));
            }

            class Fields<T> : JsonConverter<T>
            {
                static readonly FieldInfo[] fields = typeof(T).GetFields(BindingFlags.Public | BindingFlags.Instance);

                public override T Read(ref Utf8JsonReader reader, Type t, JsonSerializerOptions o)
                {
                    object v = default(T);
                    foreach (var p in JsonDocument.ParseValue(ref reader).RootElement.EnumerateObject())
                        Array.Find(fields, f => f.Name == p.Name)?.SetValue(v, p.Value.GetSingle());
                    return (T)v;
                }

                public override void Write(Utf8JsonWriter writer, T value, JsonSerializerOptions o)
                {
                    writer.WriteStartObject();
                    foreach (var f in fields) writer.WriteNumber(f.Name, (float)f.GetValue(value));
                    writer.WriteEndObject();
                }
            }
        }
    }
}
