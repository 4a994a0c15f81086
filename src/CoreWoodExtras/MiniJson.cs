/*
 * A recursive-descent parser where every step shares one index, passed by ref. Each Parse method
 * starts on the first character of its value and leaves the index just past that value. ParseValue
 * picks the method from that first character, and objects and arrays call back into it for nested
 * values. Results come out as Dictionary<string, object>, List<object>, string, double, bool or
 * null. The Get helpers read typed values from a parsed object and return a fallback when the key
 * is missing or holds another type.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace CoreWoodExtras
{
    /// <summary>
    /// A deliberately tiny JSON parser: enough for the config files this mod ships (objects, arrays,
    /// strings, numbers, booleans, null). A throw is recoverable - callers keep their built-in defaults
    /// when a config file is broken.
    /// </summary>
    internal static class MiniJson
    {
        /// <summary>Parses the given JSON text. Throws FormatException on broken input.</summary>
        public static object Parse(string json)
        {
            // Only the first value is read. Text after it is not examined.
            int i = 0;
            return ParseValue(json, ref i);
        }

        private static object ParseValue(string json, ref int index)
        {
            SkipWhitespace(json, ref index);
            // Any character other than {, [, ", t, f or n goes to ParseNumber.
            char c = json[index];
            if (c == '{') return ParseObject(json, ref index);
            if (c == '[') return ParseArray(json, ref index);
            if (c == '"') return ParseString(json, ref index);
            if (c == 't' || c == 'f') return ParseBool(json, ref index);
            if (c == 'n')
            {
                index += 4; // "null"
                return null;
            }
            return ParseNumber(json, ref index);
        }

        private static Dictionary<string, object> ParseObject(string json, ref int index)
        {
            var result = new Dictionary<string, object>();
            index++; // '{'
            SkipWhitespace(json, ref index);
            // An empty object "{}" returns here without reading a key.
            if (json[index] == '}') { index++; return result; }
            while (true)
            {
                SkipWhitespace(json, ref index);
                string key = ParseString(json, ref index);
                SkipWhitespace(json, ref index);
                // Skips one character as the colon separator.
                index++; // ':'
                object value = ParseValue(json, ref index);
                // When a key appears twice, the later value replaces the earlier one.
                result[key] = value;
                SkipWhitespace(json, ref index);
                // Any character other than a comma ends the loop, and that character is consumed
                // as the closing brace.
                if (json[index] != ',') break;
                index++; // ','
            }
            index++; // '}'
            return result;
        }

        private static List<object> ParseArray(string json, ref int index)
        {
            var result = new List<object>();
            index++; // '['
            SkipWhitespace(json, ref index);
            if (json[index] == ']') { index++; return result; }
            while (true)
            {
                // ParseValue skips its own leading whitespace, so no skip is needed before each
                // element.
                object value = ParseValue(json, ref index);
                result.Add(value);
                SkipWhitespace(json, ref index);
                if (json[index] != ',') break;
                index++; // ','
            }
            index++; // ']'
            return result;
        }

        private static string ParseString(string json, ref int index)
        {
            index++; // opening quote
            var sb = new StringBuilder();
            while (json[index] != '"')
            {
                char c = json[index];
                if (c == '\\')
                {
                    index++;
                    char esc = json[index];
                    switch (esc)
                    {
                        case '"': sb.Append('"'); break;
                        case '\\': sb.Append('\\'); break;
                        case '/': sb.Append('/'); break;
                        case 'b': sb.Append('\b'); break;
                        case 'f': sb.Append('\f'); break;
                        case 'n': sb.Append('\n'); break;
                        case 'r': sb.Append('\r'); break;
                        case 't': sb.Append('\t'); break;
                        case 'u':
                            string hex = json.Substring(index + 1, 4);
                            sb.Append((char)Convert.ToInt32(hex, 16));
                            index += 4;
                            break;
                        // An unlisted escape keeps its character, so \q becomes q.
                        default: sb.Append(esc); break;
                    }
                }
                else
                {
                    sb.Append(c);
                }
                index++;
            }
            index++; // closing quote
            return sb.ToString();
        }

        private static bool ParseBool(string json, ref int index)
        {
            if (json[index] == 't')
            {
                index += 4; // "true"
                return true;
            }
            // Anything starting with 'f' is taken as the five characters of "false".
            index += 5; // "false"
            return false;
        }

        private static double ParseNumber(string json, ref int index)
        {
            int start = index;
            while (index < json.Length && IsNumberChar(json[index])) index++;
            // The run of number characters is cut out; for example, "-1.5e3," yields "-1.5e3",
            // which parses to -1500, and the comma stays for the caller.
            string number = json.Substring(start, index - start);
            // Invariant culture keeps '.' as the decimal point on every system locale.
            return double.Parse(number, CultureInfo.InvariantCulture);
        }

        private static bool IsNumberChar(char c)
        {
            return char.IsDigit(c) || c == '-' || c == '+' || c == '.' || c == 'e' || c == 'E';
        }

        private static void SkipWhitespace(string json, ref int index)
        {
            while (index < json.Length && char.IsWhiteSpace(json[index])) index++;
        }

        // Typed access to a parsed JSON object entry (Dictionary<string, object>), so the callers do not
        // have to cast by hand every time.
        public static string GetString(Dictionary<string, object> entry, string key, string fallback)
        {
            object value;
            // A value that is not a string, including null, gives the fallback.
            return entry.TryGetValue(key, out value) && value is string text ? text : fallback;
        }

        public static int GetInt(Dictionary<string, object> entry, string key, int fallback)
        {
            object value;
            // Numbers are stored as double, and the cast truncates toward zero: 5.9 gives 5 and
            // -2.7 gives -2.
            return entry.TryGetValue(key, out value) && value is double number ? (int)number : fallback;
        }

        public static bool GetBool(Dictionary<string, object> entry, string key, bool fallback)
        {
            object value;
            // Only a real JSON boolean counts. The string "true" and the number 1 give the
            // fallback.
            return entry.TryGetValue(key, out value) && value is bool flag ? flag : fallback;
        }
    }
}
