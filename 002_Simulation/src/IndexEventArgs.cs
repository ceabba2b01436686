/*
 * Event arguments carrying a single integer index.
 */
using System;

sealed class IndexEventArgs : EventArgs
{
    public int Index;

    public IndexEventArgs(int index)
    {        
        this.Index = index;
    }
}
