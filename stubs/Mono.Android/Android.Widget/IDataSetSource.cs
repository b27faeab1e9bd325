// Part of the stand-in for Android's adapters: how an adapter tells its list that its data changed
// (Android's DataSetObserver), so the list asks for its rows again.
using System;

namespace Android.Widget
{
    /// <summary>An adapter that says when its data changed.</summary>
    internal interface IDataSetSource
    {
        event EventHandler DataSetChanged;
    }
}
