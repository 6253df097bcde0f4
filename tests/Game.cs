// Test harness: each test starts the game's own scenes on a fresh PlayerPrefs file, with the
// scripts' static fields put back as a new process would have them, and drives the phone through
// the same calls the host program makes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization.Formatters.Binary;
using System.Text.Json;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using VoxelBusters.NativePlugins;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class Game : IDisposable
{
    static Dictionary<FieldInfo, object> pristine;
    protected readonly string folder = Directory.CreateTempSubdirectory("game-test").FullName;
    protected readonly StringWriter output = new StringWriter();

    protected Game()
    {
        pristine ??= typeof(GameManager).Assembly.GetTypes()
            .SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
            .Where(f => !f.IsLiteral && !f.IsInitOnly && !f.DeclaringType.ContainsGenericParameters)
            .ToDictionary(f => f, f => Copy(f.GetValue(null)));
        ResetStatics();
        Environment.SetEnvironmentVariable("LANG", "en_US.UTF-8");
        UsePrefs("PlayerPrefs.json");
        UnityEngine.Random.InitState(7);
        Advertisement.ResultForTests = ShowResult.Finished;
        Billing.AnswerPaidForTests = false;
        Social.SignInFailsForTests = false;
        Social.ReportedScores.Clear();
        Social.ReportedAchievements.Clear();
        Phone.QuitRequested = false;
        Phone.OpenedUrls.Clear();
        Phone.Errors.Clear();
        Phone.RegisterScene("LogoScene", LogoScene.Build);
        Phone.RegisterScene("PlayScene", PlayScene.Build);
        Console.SetOut(output);
    }

    public void Dispose()
    {
        Console.SetOut(new StreamWriter(Console.OpenStandardOutput()) { AutoFlush = true });
        Directory.Delete(folder, true);
        Assert.Empty(Phone.Errors);
    }

    static object Copy(object value) =>
        value is IList && value.GetType().IsGenericType ? Activator.CreateInstance(value.GetType(), value) : value;

    protected void UsePrefs(string name) =>
        Environment.SetEnvironmentVariable("PLAYERPREFS_PATH", Path.Combine(folder, name));

    // Loads PlayScene and runs its first frame (Awake, Start).
    protected void Start(string scene = "PlayScene")
    {
        SceneManager.LoadScene(scene);
        Phone.RunFrame();
    }

    // A new start of the program: statics as new, PlayerPrefs read again from a new file, a copy
    // of the current one unless fresh (the current one is deleted).
    protected void Restart(bool fresh = false)
    {
        string next = "PlayerPrefs" + Guid.NewGuid() + ".json";
        string current = Environment.GetEnvironmentVariable("PLAYERPREFS_PATH");
        if (!fresh) File.Copy(current, Path.Combine(folder, next));
        File.Delete(current);
        UsePrefs(next);
        ResetStatics();
        Start();
    }

    static void ResetStatics()
    {
        foreach (KeyValuePair<FieldInfo, object> field in pristine) field.Key.SetValue(null, Copy(field.Value));
    }

    protected static void Tap(string button) => Assert.Null(Phone.Tap(button));
    protected static void Wait(float seconds) => Phone.Run(seconds);
    protected static string Screen => Phone.Describe();
    protected static T Find<T>(string name) => GameObject.Find(name).GetComponent<T>();
    protected static string Coins => UIManager.staticCoinText.text;

    // What the PlayerPrefs file on disk holds.
    protected static JsonElement Saved(string key) =>
        JsonDocument.Parse(File.ReadAllText(Environment.GetEnvironmentVariable("PLAYERPREFS_PATH"))).RootElement.GetProperty(key);

    protected static GameManager.UserBaseData SavedUser() =>
        ((List<GameManager.UserBaseData>)new BinaryFormatter().Deserialize(
            new MemoryStream(Convert.FromBase64String(Saved("userBaseData").GetString()))))[0];

    // The standing first character is hit; the second one respawns and moves.
    protected static void FirstHit()
    {
        Wait(0.5f);
        Phone.Touch();
        Wait(1f);
        Assert.Equal(7, VariableManager.scoreValue);
    }

    // Fires while the moving character runs away from the shot's line, so the shot flies past.
    protected static void Miss()
    {
        Transform target = VariableManager.shot2MoveState ? GameManager.character2Trans : GameManager.character1Trans;
        float last = target.position.x;
        for (int i = 0; i < 500; i++)
        {
            Phone.RunFrame();
            float x = target.position.x;
            bool away = Math.Abs(x) > 1f && x * (x - last) > 0;
            last = x;
            if (away) break;
        }
        Phone.Touch();
        RunWhile(() => VariableManager.gameState == VariableManager.eGameState.inGame);
    }

    // Plays a round to the game-over canvas: a hit, a miss, the continue countdown.
    protected static void PlayToGameOver()
    {
        if (VariableManager.gameState == VariableManager.eGameState.gameMain) FirstHit();
        Miss();
        RunWhile(() => VariableManager.gameState == VariableManager.eGameState.continueState);
        Assert.True(UIManager.staticGameOverCanvas.enabled);
        Wait(0.5f);
    }

    protected static void RunWhile(Func<bool> condition)
    {
        for (int i = 0; i < 250 && condition(); i++) Phone.RunFrame();
    }
}
