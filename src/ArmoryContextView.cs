using strange.extensions.context.impl;

/// <summary>
/// Starts the armory's context; comes first in the scene, before the views that register with it.
/// </summary>
public class ArmoryContextView : ContextView
{
    private void Awake()
    {
        context = new ArmoryContext(this);
    }
}
