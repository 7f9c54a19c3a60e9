/*
 * These event arguments carry no data; a handler learns only that the event happened.
 */
using System;

namespace VELLABEX.Nabivalka.PU6.ViewModel
{
    public delegate void PU6InfoEventHandler(object sender, PU6InfoEventArgs e);

    public class PU6InfoEventArgs : EventArgs
    {
    }
}
