/*
 * Defines an event-argument type that carries no data beyond EventArgs.
 */
using System;

sealed class EmptyEventArgs : EventArgs
{
}
