/*
 * Value converters for bindings that turn a server's State into a boolean: ready, not updating, or
 * updating.
 */
using Avalonia.Data.Converters;

namespace SunriseLauncher.Models;

public class StateConverterReady : FuncValueConverter<State, bool>
{
    public StateConverterReady() : base(state => state == State.Ready) { }
}

public class StateConverterNotUpdating : FuncValueConverter<State, bool>
{
    public StateConverterNotUpdating() : base(state => state != State.Updating) { }
}

public class StateConverterUpdating : FuncValueConverter<State, bool>
{
    public StateConverterUpdating() : base(state => state == State.Updating) { }
}
