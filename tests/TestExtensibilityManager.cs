/*
 * Stands in for extension lookup: every contract name gets an extension point holding the values
 * passed to the manager's constructor, and the typed variants keep only the values of the
 * requested type. Register and Unregister do nothing, and the event accessors are empty, so
 * handlers are dropped and never called.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Composition.Primitives;
using System.Linq;
using ALVATRO.ToolPattern.ComponentModel;
using ALVATRO.ToolPattern.Extensibility;

/// <summary>
/// Stands in for the extensibility manager, whose constructor needs a WPF application (not under Mono):
/// every extension point holds the given values.
/// </summary>
internal sealed class TestExtensibilityManager : IExtensibilityManager
{
    /// <summary>
    /// The same values back every extension point this manager hands out, whatever the contract
    /// name.
    /// </summary>
    private readonly object[] values;

    public TestExtensibilityManager(params object[] values)
    {
        this.values = values;
    }

    /// <summary>
    /// A new extension point is built on each call; the contract name is only recorded and does not
    /// filter the values.
    /// </summary>
    public IExtensionPoint GetExtensionPoint(string contractName) => new TestExtensionPoint(contractName, this.values);

    public IExtensionPoint<TContract> GetExtensionPoint<TContract>(string contractName) => new TestExtensionPoint<TContract>(contractName, this.values);

    public void Register(ComposablePartCatalog catalog) { }

    public void Unregister(ComposablePartCatalog catalog) { }
}

internal sealed class TestExtensionPoint : IExtensionPoint
{
    private readonly IEnumerable<object> values;

    public TestExtensionPoint(string contractName, IEnumerable<object> values)
    {
        this.ContractName = contractName;
        // ToList takes a copy, so the point keeps the values it was given even if the caller's
        // sequence changes later.
        this.values = values.ToList();
    }

    public string ContractName { get; }

    public IEnumerable<object> Values => this.values;

    public event EventHandler<RecomposeEventArgs<object>> Recomposing { add { } remove { } }
    public event EventHandler<RecomposeEventArgs<object>> Recomposed { add { } remove { } }
    public event PropertyChangedEventHandler PropertyChanged { add { } remove { } }

    public IExtensionPoint<TContract> AsContractTyped<TContract>() => new TestExtensionPoint<TContract>(this.ContractName, this.values);

    /// <summary>
    /// The typed point is built by reflection through its (string, IEnumerable&lt;object&gt;)
    /// constructor; with values {"a", 1} and the type string, the result holds only "a".
    /// </summary>
    public object AsContractTyped(Type contractType) =>
        Activator.CreateInstance(typeof(TestExtensionPoint<>).MakeGenericType(contractType), this.ContractName, this.values);

    public IEnumerator<object> GetEnumerator() => this.values.GetEnumerator();
    IEnumerator IEnumerable.GetEnumerator() => this.GetEnumerator();
}

internal sealed class TestExtensionPoint<T> : IExtensionPoint<T>
{
    public TestExtensionPoint(string contractName, IEnumerable<object> values)
    {
        this.ContractName = contractName;
        // OfType keeps only the values of type T and skips nulls, so the values {"a", 1, null}
        // give ["a"] when T is string.
        this.Values = values.OfType<T>().ToList();
    }

    public string ContractName { get; }

    public IEnumerable<T> Values { get; }

    public event EventHandler<RecomposeEventArgs<T>> Recomposing { add { } remove { } }
    public event EventHandler<RecomposeEventArgs<T>> Recomposed { add { } remove { } }
    public event PropertyChangedEventHandler PropertyChanged { add { } remove { } }

    public IEnumerator<T> GetEnumerator() => this.Values.GetEnumerator();
    IEnumerator IEnumerable.GetEnumerator() => this.GetEnumerator();
}
