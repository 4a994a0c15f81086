// Stand-in for Jotunn's entities (Jotunn.Entities: CustomPrefab, CustomItem, CustomPiece, CustomStatusEffect, CustomLocalization, CustomRPC), written from this project's callers; not the real Jotunn.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using Jotunn.Configs;
using UnityEngine;

namespace Jotunn.Entities
{
  /// <summary>A coroutine that handles one received RPC package.</summary>
  public delegate IEnumerator CoroutineHandler(long sender, ZPackage package);

  public class CustomPrefab
  {
    public GameObject Prefab { get; }

    public CustomPrefab(GameObject prefab, bool fixReference)
    {
      Prefab = prefab;
    }

    public bool IsValid()
    {
      return Prefab != null && !string.IsNullOrEmpty(Prefab.name);
    }

    public override string ToString()
    {
      return Prefab != null ? Prefab.name : "(null prefab)";
    }
  }

  public class CustomItem
  {
    public GameObject ItemPrefab { get; }
    public ItemDrop ItemDrop { get; }
    /// <summary>The recipe config, or null when the item has no recipe.</summary>
    public ItemConfig Config { get; }
    /// <summary>The recipe built from Config once the item is registered in ObjectDB.</summary>
    public Recipe Recipe { get; internal set; }

    public CustomItem(GameObject itemPrefab, bool fixReference)
    {
      ItemPrefab = itemPrefab;
      ItemDrop = itemPrefab != null ? itemPrefab.GetComponent<ItemDrop>() : null;
    }

    public CustomItem(GameObject itemPrefab, bool fixReference, ItemConfig itemConfig) : this(itemPrefab, fixReference)
    {
      Config = itemConfig;
    }

    public bool IsValid()
    {
      return ItemPrefab != null && ItemDrop != null;
    }

    public override string ToString()
    {
      return ItemPrefab != null ? ItemPrefab.name : "(null item)";
    }
  }

  public class CustomPiece
  {
    public GameObject PiecePrefab { get; }
    public Piece Piece { get; }
    public PieceConfig Config { get; }

    public CustomPiece(GameObject piecePrefab, bool fixReference, PieceConfig pieceConfig)
    {
      PiecePrefab = piecePrefab;
      Piece = piecePrefab != null ? piecePrefab.GetComponent<Piece>() : null;
      Config = pieceConfig ?? new PieceConfig();
      if (Piece != null && !string.IsNullOrEmpty(Config.Name)) Piece.m_name = Config.Name;
    }

    public bool IsValid()
    {
      return PiecePrefab != null && Piece != null && !string.IsNullOrEmpty(Config.PieceTable);
    }

    public override string ToString()
    {
      return PiecePrefab != null ? PiecePrefab.name : "(null piece)";
    }
  }

  public class CustomStatusEffect
  {
    public StatusEffect StatusEffect { get; }

    public CustomStatusEffect(StatusEffect statusEffect, bool fixReference)
    {
      StatusEffect = statusEffect;
    }

    public bool IsValid()
    {
      return StatusEffect != null && !string.IsNullOrEmpty(StatusEffect.name);
    }

    public override string ToString()
    {
      return StatusEffect != null ? StatusEffect.name : "(null status effect)";
    }
  }

  /// <summary>Translations of one mod, per language; every word is handed to the game's Localization.</summary>
  public class CustomLocalization
  {
    private static bool ValidLanguage(string language)
    {
      if (string.IsNullOrEmpty(language) || !char.IsUpper(language[0]))
      {
        Logger.LogWarning($"Language '{language}' must start with an upper-case letter (e.g. 'English'); its translations are ignored.");
        return false;
      }
      return true;
    }

    /// <summary>Adds every word of the dictionary, in order; stops (throws) at an empty key or text.</summary>
    public void AddTranslation(string language, Dictionary<string, string> tokenValue)
    {
      if (!ValidLanguage(language)) return;
      if (tokenValue == null) throw new ArgumentNullException(nameof(tokenValue));
      AddWords(language, tokenValue);
    }

    // An empty key or text throws ArgumentNullException; the words before it stay added.
    private static void AddWords(string language, Dictionary<string, string> words)
    {
      foreach (KeyValuePair<string, string> pair in words)
      {
        string token = pair.Key;
        string text = pair.Value;
        if (string.IsNullOrEmpty(token)) throw new ArgumentNullException(nameof(token));
        if (string.IsNullOrEmpty(text)) throw new ArgumentNullException(nameof(text), $"The translation of '{token}' ({language}) is empty");
        Localization.instance.AddWord(language, token.TrimStart('$'), text);
      }
    }

    /// <summary>
    /// Adds a JSON object of token -> text. Invalid JSON (or not an object of texts) is warned about
    /// and skipped; an empty text throws ArgumentNullException.
    /// </summary>
    public void AddJsonFile(string language, string fileContent)
    {
      if (!ValidLanguage(language)) return;
      var words = new Dictionary<string, string>();
      try
      {
        using (JsonDocument doc = JsonDocument.Parse(fileContent ?? string.Empty, new JsonDocumentOptions { AllowTrailingCommas = true, CommentHandling = JsonCommentHandling.Skip }))
        {
          if (doc.RootElement.ValueKind != JsonValueKind.Object)
          {
            throw new FormatException("the top level is not a JSON object");
          }
          foreach (JsonProperty property in doc.RootElement.EnumerateObject())
          {
            switch (property.Value.ValueKind)
            {
              case JsonValueKind.String:
                words[property.Name] = property.Value.GetString();
                break;
              case JsonValueKind.Number:
              case JsonValueKind.True:
              case JsonValueKind.False:
                words[property.Name] = property.Value.GetRawText();
                break;
              case JsonValueKind.Null:
                words[property.Name] = null;
                break;
              default:
                throw new FormatException($"the value of '{property.Name}' is not a text");
            }
          }
        }
      }
      catch (Exception e) when (e is JsonException || e is FormatException)
      {
        Logger.LogWarning($"Could not read the {language} translation JSON: {e.Message}; the file is skipped.");
        return;
      }
      AddWords(language, words);
    }
  }

  /// <summary>One package handed over by a CustomRPC (kept for tests).</summary>
  internal sealed class SentPackage
  {
    public long Target;
    public byte[] Data;
  }

  /// <summary>
  /// A named RPC. The game runs in this process: packages the server sends to peers are handled by
  /// the client handler, packages sent to the server by the server handler, at once.
  /// </summary>
  public class CustomRPC
  {
    public string Name { get; }
    internal CoroutineHandler OnServerReceive { get; }
    internal CoroutineHandler OnClientReceive { get; }

    /// <summary>Every package this RPC sent, oldest first.</summary>
    internal readonly List<SentPackage> Sent = new List<SentPackage>();

    internal CustomRPC(string name, CoroutineHandler serverReceive, CoroutineHandler clientReceive)
    {
      Name = name;
      OnServerReceive = serverReceive;
      OnClientReceive = clientReceive;
    }

    private static bool IsServer
    {
      get { return ZNet.instance == null || ZNet.instance.IsServer(); }
    }

    /// <summary>Sends to one peer (by uid), to the server (its own uid when this is the server), or to every peer (0).</summary>
    public void SendPackage(long target, ZPackage package)
    {
      if (package == null) throw new ArgumentNullException(nameof(package));
      long self = ZNet.GetUID();
      if (!IsServer || target == self)
      {
        Deliver(self, target, true, package);
      }
      else if (target == ZNetView.Everybody)
      {
        SendPackage(ZNet.instance != null ? ZNet.instance.m_peers : null, package);
      }
      else
      {
        Deliver(self, target, false, package);
      }
    }

    /// <summary>Sends to each of the peers.</summary>
    public void SendPackage(List<ZNetPeer> peers, ZPackage package)
    {
      if (package == null) throw new ArgumentNullException(nameof(package));
      if (peers == null) return;
      foreach (ZNetPeer peer in peers.ToList())
      {
        if (peer != null) SendPackage(peer.m_uid, package);
      }
    }

    private void Deliver(long sender, long target, bool toServer, ZPackage package)
    {
      byte[] data = package.GetArray();
      lock (Sent) Sent.Add(new SentPackage { Target = target, Data = data });

      CoroutineHandler handler = toServer ? OnServerReceive : OnClientReceive;
      if (handler == null) return;
      try
      {
        RunToEnd(handler(sender, new ZPackage(data)));
      }
      catch (Exception e)
      {
        Logger.LogError($"Error in RPC {Name} handler: {e}");
      }
    }

    private static void RunToEnd(IEnumerator routine)
    {
      if (routine == null) return;
      var stack = new Stack<IEnumerator>();
      stack.Push(routine);
      while (stack.Count > 0)
      {
        IEnumerator top = stack.Peek();
        if (!top.MoveNext())
        {
          stack.Pop();
          continue;
        }
        if (top.Current is IEnumerator nested) stack.Push(nested);
      }
    }
  }
}
