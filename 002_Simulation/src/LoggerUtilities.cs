/*
 * Tags a remote error report with the current username, or "not logged in", and splits an optional
 * dump type off the title before passing the report to ErrorReporter.
 */
using Authentication;
using Login;
using Svelto.ECS;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class LoggerUtilities
{
    public static void LogErrorRemotely(string title, string description, Dictionary<string, string> parameters)
    {
        var user = User.Instance();
        if (user != null && user.Username != null)
        {
            parameters["username"] = user.Username;
        }
        else
        {
            parameters["username"] = "not logged in";
        }
        var dumpType = "";
        if (title.Contains("::"))
        {
            // Only the first "::" splits, so "A::B::C" gives title "A" and dump type "B::C".
            var split = title.Split(new string[]{"::"}, 2, StringSplitOptions.None);
            title = split[0];
            dumpType = split[1];
        }
        ErrorReporter.Report(title, dumpType, description, parameters);
    }
}
