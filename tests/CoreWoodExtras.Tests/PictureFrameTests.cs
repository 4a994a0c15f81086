/*
 * Tests picture frames. Text typed into a frame names an image file in the plug-in's Images folder
 * or a web link, and the frame shows that image on its Picture child, sized to the frame. Write
 * plays a player pressing use on the frame and typing. Shown gives the texture only while the
 * Picture renderer is enabled. The web test serves the image from a local HttpListener and counts
 * requests, to show that nothing is fetched while web images are off.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using CoreWoodExtras.Example;
using UnityEngine;
using Xunit;

namespace CoreWoodExtras.Tests
{
  [Collection("Game")]
  public class PictureFrameTests
  {
    // A 2x1 RGB PNG (one red, one blue pixel).
    private static readonly byte[] s_png = Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAIAAAABCAIAAAB7QOjdAAAADUlEQVR4nGP4zwAE/wEHAAH/4iOeWQAAAABJRU5ErkJggg==");
    /// <summary>
    /// Frames look up file names in this folder.
    /// </summary>
    private static readonly string s_images = Path.Combine(CoreWoodPlugin._basePath, "Images");

    /// <summary>
    /// xUnit builds a new instance for every test, so cat.png is written again before each one;
    /// CreateDirectory does nothing when the folder exists.
    /// </summary>
    public PictureFrameTests(GameFixture game)
    {
      Directory.CreateDirectory(s_images);
      File.WriteAllBytes(Path.Combine(s_images, "cat.png"), s_png);
    }

    private static GameObject Place(string name, float x)
    {
      // Builds at z = 5, away from the elevator and hog roast spots on the x axis.
      GameObject go = GameFixture.Place(name, new Vector3(x, 0f, 5f));
      EngineLoop.Step(0.02f);
      return go;
    }

    // The player looks at the frame, presses E and types the text.
    private static void Write(GameObject go, string text)
    {
      Host.LocalPlayer.m_hovering = go;
      Assert.True(go.GetComponent<PictureFrameBase>().Interact(Host.LocalPlayer, false, false));
      // Pressing use on the frame opens the game's text input.
      Assert.True(TextInput.IsVisible());
      TextInput.instance.setText(text);
      Host.LocalPlayer.m_hovering = null;
    }

    private static Renderer Picture(GameObject go) => go.transform.Find("Picture").GetComponent<Renderer>();

    /// <summary>
    /// A disabled renderer is how a frame shows nothing, so that counts as null.
    /// </summary>
    private static Texture Shown(GameObject go) => Picture(go).enabled ? Picture(go).material.mainTexture : null;

    [Fact]
    public void ImageFromFolderFitsEachFrameAndHoverNamesWriter()
    {
      // Each shape's half size of its picture area; it gives both the expected local position and
      // the fit.
      var shapes = new (string prefab, Vector3 half, string name)[]
      {
        ("mm_corewood_picture_frame", new Vector3(0.729f, 0.4473f, 0f), "$piece_mm_first_pictureframe"),
        ("mm_corewood_picture_frame_vertical", new Vector3(0.4473f, 0.729f, 0f), "$piece_mm_first_pictureframe_vertical"),
        ("mm_corewood_picture_frame_square", new Vector3(0.4473f, 0.4473f, 0f), "$piece_mm_first_pictureframe_square"),
      };
      foreach (var shape in shapes)
      {
        GameObject go = Place(shape.prefab, 400f);
        var frame = go.GetComponent<PictureFrameBase>();
        // A hold does nothing, and nothing is shown before any text is written.
        Assert.False(frame.Interact(Host.LocalPlayer, true, false));
        Assert.Null(Shown(go));
        Write(go, "cat.png");

        Texture texture = Shown(go);
        Assert.Equal((2, 1), (texture.width, texture.height));
        Transform picture = Picture(go).transform;
        Assert.Equal(shape.half, picture.localPosition);
        // Scaled to fill the area's width or height, the 2:1 proportions kept.
        float fit = Mathf.Min(shape.half.x, 2f * shape.half.y);
        Assert.Equal(2f * fit, picture.localScale.x, 4);
        Assert.Equal(fit, picture.localScale.y, 4);

        string name = Localization.instance.Localize(shape.name);
        Assert.Equal(name, frame.GetHoverName());
        // The hover text starts with the localized name, then the writer's name on the next line.
        Assert.StartsWith(name + "\nWritten by " + Host.LocalPlayer.GetPlayerName(), frame.GetHoverText());
        Assert.Equal("cat.png", frame.GetText());
        ZNetScene.instance.Destroy(go);
      }
    }

    [Fact]
    public async Task WebLinkDownloadedOnlyWhileWebImagesOn()
    {
      int port;
      // Binding to port 0 lets the system choose a free port, which is freed again for the
      // HttpListener.
      var probe = new TcpListener(IPAddress.Loopback, 0);
      probe.Start();
      port = ((IPEndPoint)probe.LocalEndpoint).Port;
      probe.Stop();
      var server = new HttpListener();
      server.Prefixes.Add($"http://127.0.0.1:{port}/");
      server.Start();
      int requests = 0;
      // Answers /cat.png with the PNG and anything else with 404, counting every request. It stops
      // when GetContextAsync throws once the listener has stopped.
      Task serving = Task.Run(async () =>
      {
        while (server.IsListening)
        {
          HttpListenerContext context;
          try { context = await server.GetContextAsync(); } catch { return; }
          Interlocked.Increment(ref requests);
          bool found = context.Request.Url.AbsolutePath == "/cat.png";
          context.Response.StatusCode = found ? 200 : 404;
          if (found) await context.Response.OutputStream.WriteAsync(s_png);
          context.Response.Close();
        }
      });
      GameObject online = Place("mm_corewood_picture_frame", 410f);
      GameObject offline = Place("mm_corewood_picture_frame", 412f);
      string url = $"http://127.0.0.1:{port}/cat.png";
      // Steps the engine and sleeps 10 ms each time, until done or out of steps, giving the
      // download real time. It never fails on its own; the asserts after it decide.
      void Wait(Func<bool> done, int steps = 200)
      {
        for (int i = 0; i < steps && !done(); i++)
        {
          EngineLoop.Step(0.02f);
          Thread.Sleep(10);
        }
      }
      try
      {
        Write(online, url);
        Wait(() => Shown(online) != null);
        Assert.Equal((2, 1), (Shown(online).width, Shown(online).height));
        // One request fetched the picture.
        Assert.Equal(1, requests);

        // A link that the server does not have: a warning, nothing shown.
        Write(online, $"http://127.0.0.1:{port}/missing.png");
        // Waits for any log line naming the file, then requires it to be a download warning.
        Wait(() => Debug.Snapshot().Any(l => l.Contains("missing.png")));
        Assert.Contains(Debug.Snapshot(), l => l.StartsWith("[Warning]") && l.Contains("could not download"));
        // A failed link also clears the picture shown before.
        Assert.Null(Shown(online));

        MainConfig.pictureFrameWebImages.Value = false;
        Write(offline, url);
        // A short wait only: nothing is expected to happen.
        Wait(() => false, 20);
        // Still two requests, the cat link and the missing link; this write fetched nothing.
        Assert.Equal(2, requests);
        Assert.Null(Shown(offline));
        Write(offline, "cat.png");
        // Local files still show with web images off.
        Assert.NotNull(Shown(offline));
      }
      finally
      {
        MainConfig.pictureFrameWebImages.Value = true;
        server.Stop();
        // Stopping the listener ends the serving loop; this waits up to 2 s for it.
        await Task.WhenAny(serving, Task.Delay(2000));
        ZNetScene.instance.Destroy(online);
        ZNetScene.instance.Destroy(offline);
      }
    }

    [Fact]
    public void MissingOrUnreadableImageShowsNothingAndWarns()
    {
      // A .png file whose content is plain text.
      File.WriteAllText(Path.Combine(s_images, "notes.png"), "no picture here");
      GameObject go = Place("mm_corewood_picture_frame_square", 420f);

      Write(go, "nosuch.png");
      Assert.Null(Shown(go));
      Assert.Contains(Debug.Snapshot(), l => l.StartsWith("[Warning]") && l.Contains("nosuch.png"));

      Write(go, "notes.png");
      Assert.Null(Shown(go));
      Assert.Contains(Debug.Snapshot(), l => l.StartsWith("[Warning]") && l.Contains("notes.png is not a readable image"));

      // Still usable: a good name shows its picture, clearing the text hides it.
      Write(go, "cat.png");
      Assert.NotNull(Shown(go));
      Write(go, "");
      // Empty text disables the picture.
      Assert.Null(Shown(go));
      ZNetScene.instance.Destroy(go);
    }
  }
}
