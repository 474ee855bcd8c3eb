/*
 * Turns three dictionaries of saved values into one byte array and back, using BinaryWriter and
 * BinaryReader. The array holds a fixed int marker first, then each dictionary as a count and
 * key/value pairs, in the order ints, floats, strings. Loading reads into new dictionaries and
 * hands them to the caller only once the whole array has been read and matched, so a short or
 * foreign array changes nothing.
 */
using System;
using System.Collections.Generic;
using System.IO;

/// <summary>
/// A game state as bytes: a marker, then the int, float and string values, each a count followed
/// by key and value pairs.
/// </summary>
public static class SaveStateExporter
{
    /// <summary>
    /// Load checks this first and refuses bytes that start with any other int.
    /// </summary>
    private const int STATE_MARKER = 0x42614153;

    public static byte[] build_serialized_bytes(Dictionary<string, int> ints, Dictionary<string, float> floats, Dictionary<string, string> strings)
    {
        using (MemoryStream stream = new MemoryStream()) {
            using (BinaryWriter writer = new BinaryWriter(stream)) {
                writer.Write(STATE_MARKER);
                // writer.Write resolves to the overload for each dictionary's value type. The
                // order of these three calls is the layout that load must read back.
                write_values(writer, ints, writer.Write);
                write_values(writer, floats, writer.Write);
                write_values(writer, strings, writer.Write);
            }
            // ToArray is taken after the writer is disposed, which flushes its output; a
            // MemoryStream still gives its bytes once closed.
            return stream.ToArray();
        }
    }

    /// <summary>
    /// Returns false, leaving the dictionaries as they were, for bytes that are not such a state.
    /// </summary>
    public static bool load_game_state_from_data(byte[] bytes, ref Dictionary<string, int> ints, ref Dictionary<string, float> floats, ref Dictionary<string, string> strings)
    {
        try {
            using (BinaryReader reader = new BinaryReader(new MemoryStream(bytes))) {
                if (reader.ReadInt32() != STATE_MARKER) {
                    return false;
                }

                Dictionary<string, int> read_ints = read_values(reader, reader.ReadInt32);
                Dictionary<string, float> read_floats = read_values(reader, reader.ReadSingle);
                Dictionary<string, string> read_strings = read_values(reader, reader.ReadString);
                // Bytes left over after the strings also mean the array is not such a state.
                if (reader.BaseStream.Position != bytes.Length) {
                    return false;
                }

                ints = read_ints;
                floats = read_floats;
                strings = read_strings;
                return true;
            }
        } catch (Exception exception) when (exception is IOException || exception is FormatException) {
            return false;
        }
    }

    private static void write_values<T>(BinaryWriter writer, Dictionary<string, T> values, Action<T> write_value)
    {
        writer.Write(values.Count);
        foreach (KeyValuePair<string, T> entry in values) {
            writer.Write(entry.Key);
            write_value(entry.Value);
        }
    }

    private static Dictionary<string, T> read_values<T>(BinaryReader reader, Func<T> read_value)
    {
        Dictionary<string, T> values = new Dictionary<string, T>();
        // A count of zero or less reads nothing, and a repeated key keeps the last value read for
        // it.
        for (int count = reader.ReadInt32(); count > 0; --count) {
            values[reader.ReadString()] = read_value();
        }
        return values;
    }
}
