// The library's short example: runs each job of 001_IxverixEngine once and prints its result.
using System;
using Ixverix.Engine;
using UnityEngine;

public static class LibraryExample
{
    sealed class PrintTask : TnAbstractTask
    {
        public string Name;
        protected override void DoInit() { }
        public override string ToString() { return Name; }
    }

    sealed class PrintJob : TnAbstractJob
    {
        public TnAbstractTask[] Tasks;
        protected override void DoInit()
        {
            foreach (TnAbstractTask task in Tasks)
            {
                Add(task);
            }
        }
        public override string ToString() { return "job"; }
    }

    public static void Run()
    {
        TnTaskNotifier.onTaskBegin += t => Console.WriteLine("begin " + t);
        TnTaskNotifier.onTaskProcess += t => Console.WriteLine("process " + t);
        TnTaskNotifier.onTaskFinish += t => Console.WriteLine("finish " + t);
        var cancelled = new PrintTask { Name = "b" };
        var job = new PrintJob { Tasks = new TnAbstractTask[] { new PrintTask { Name = "a" }, cancelled, new PrintTask { Name = "c" } } };
        job.Init();
        cancelled.Cancel();
        while (!job.IsFinished())
        {
            job.Process();
        }

        GUILayout.QueueClick("OK");
        bool clicked = TnGUIUtil.Button(TnColor.red, ButtonColorMode.Background, "OK");
        Console.WriteLine("button OK clicked: " + clicked + ", background colour restored: " + GUI.backgroundColor);
        TnGUIUtil.Label(TnColor.green, "label");
        Console.WriteLine("label drawn, colour restored: " + GUI.color);

        var toggle = new TnToggleButton();
        toggle.Init(new[] { "off", "on" });
        GUILayout.QueueClick("off");
        toggle.Draw();
        Console.WriteLine("toggle state after a click: " + toggle.StateIndex + " of " + toggle.StateCount);

        Texture2D texture = TnGUIUtil.CreateTexture(2, 3, TnColor.blue);
        Console.WriteLine("texture " + texture.width + "x" + texture.height + ", pixel (1,2): " + texture.GetPixel(1, 2));

        var themes = new TnThemeColorMgr();
        themes.Add("title", new TnThemeColor { freeColor = TnColor.black, proColor = TnColor.gold });
        TnThemeColor.useProColor = false;
        Console.WriteLine("theme title (free): " + themes.Get("title").color);

        Console.WriteLine("unified path: " + TnFileUtil.UnifyFilePath(@"Assets\Scenes\Main.unity"));
        var a = new GameObject("a");
        var c = new GameObject("c");
        new GameObject("b").transform.SetParent(a.transform);
        c.transform.SetParent(a.transform.GetChild(0));
        Console.WriteLine("root of c: " + TnTransformUtil.Root(c).name + ", path: " + TnTransformUtil.GetHierarchyFullPath(c));
    }
}
