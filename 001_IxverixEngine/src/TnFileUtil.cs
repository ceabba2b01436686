/*
 * Turns every backslash in a path into a forward slash, so a\b becomes a/b; a null path throws.
 */
using UnityEngine;
using System;
namespace Ixverix.Engine
{
    public class TnFileUtil
    {
        public static string UnifyFilePath(string filePath)
        {
            string unifiedPath = filePath.Replace('\\', '/');
            
            return unifiedPath;
        }
        
        
    }

}
