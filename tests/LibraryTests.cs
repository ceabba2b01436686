using System.Collections.Generic;
using Ixverix.Engine;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class LibraryTests
{
    sealed class StepTask : TnAbstractTask
    {
        protected override void DoInit() { }
    }

    sealed class Job : TnAbstractJob
    {
        public TnAbstractTask[] Tasks;
        protected override void DoInit()
        {
            foreach (TnAbstractTask task in Tasks)
            {
                Add(task);
            }
        }
    }

    [Fact]
    public void JobRunsItsTasksInOrderAndSkipsACancelledOne()
    {
        var log = new List<string>();
        var a = new StepTask();
        var b = new StepTask();
        var c = new StepTask();
        var job = new Job { Tasks = new TnAbstractTask[] { a, b, c } };
        System.Action<TnAbstractTask> begin = t => log.Add("begin " + (t == job ? "job" : t == a ? "a" : t == b ? "b" : "c"));
        System.Action<TnAbstractTask> finish = t => log.Add("finish " + (t == job ? "job" : t == a ? "a" : t == b ? "b" : "c"));
        TnTaskNotifier.onTaskBegin += begin;
        TnTaskNotifier.onTaskFinish += finish;
        try
        {
            job.Init();
            b.Cancel();
            for (int i = 0; i < 10 && !job.IsFinished(); i++)
            {
                job.Process();
            }
        }
        finally
        {
            TnTaskNotifier.onTaskBegin -= begin;
            TnTaskNotifier.onTaskFinish -= finish;
        }
        Assert.Equal(new[] { "begin job", "begin a", "finish a", "begin c", "finish c", "finish job" }, log);
        Assert.False(b.IsStarted());
    }

    [Fact]
    public void ColouredButtonSetsAndRestoresTheColourForItsModeAndReportsAClick()
    {
        GUI.backgroundColor = Color.white;
        GUI.contentColor = Color.white;
        GUILayout.QueueClick("Go");
        Assert.True(TnGUIUtil.Button(Color.red, ButtonColorMode.Background, "Go"));
        Assert.False(TnGUIUtil.Button(Color.blue, Color.green, "Go"));
        Assert.Equal(Color.white, GUI.backgroundColor);
        Assert.Equal(Color.white, GUI.contentColor);
        GUI.color = Color.white;
        TnGUIUtil.Label(Color.black, "text");
        Assert.Equal(Color.white, GUI.color);
    }

    [Fact]
    public void ToggleButtonStepsOnEachClickAndWrapsRound()
    {
        var toggle = new TnToggleButton();
        toggle.Init(new[] { "one", "two", "three" });
        Assert.False(toggle.Draw());
        foreach (string label in new[] { "one", "two", "three" })
        {
            GUILayout.QueueClick(label);
            Assert.True(toggle.Draw());
        }
        Assert.Equal(0, toggle.StateIndex);
    }

    [Fact]
    public void CreateTextureFillsEveryPixel()
    {
        Texture2D texture = TnGUIUtil.CreateTexture(3, 2, Color.red);
        Assert.Equal(3, texture.width);
        Assert.Equal(2, texture.height);
        Assert.Equal(Color.red, texture.GetPixel(2, 1));
    }

    [Fact]
    public void ThemeColourFollowsTheSwitchAndIsFoundByName()
    {
        var themes = new TnThemeColorMgr();
        themes.Add("t", new TnThemeColor { freeColor = Color.black, proColor = Color.red });
        TnThemeColor.useProColor = true;
        Assert.Equal(Color.red, themes.Get("t").color);
        TnThemeColor.useProColor = false;
        Assert.Equal(Color.black, themes.Get("t").color);
        Assert.Null(themes.Get("missing"));
    }

    [Fact]
    public void PathsAndHierarchy()
    {
        Assert.Equal("a/b/c.txt", TnFileUtil.UnifyFilePath("a\\b\\c.txt"));
        var a = new GameObject("a");
        var b = new GameObject("b");
        var c = new GameObject("c");
        b.transform.SetParent(a.transform);
        c.transform.SetParent(b.transform);
        Assert.Equal("/a/b/c", TnTransformUtil.GetHierarchyFullPath(c));
        Assert.Same(a, TnTransformUtil.Root(c));
        Assert.Equal("", TnTransformUtil.GetHierarchyFullPath((GameObject)null));
        Assert.Null(TnTransformUtil.Root(null));
    }
}
