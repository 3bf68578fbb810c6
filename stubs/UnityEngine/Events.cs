// Stand-in for Unity's events: listeners added in code, called in order.
using System;

namespace UnityEngine.Events;

public class UnityEvent
{
    private Action calls;

    public void AddListener(Action call) => calls += call;

    public void Invoke() => calls?.Invoke();
}
