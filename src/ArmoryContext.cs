using strange.extensions.context.impl;

/// <summary>
/// The armory's bindings: one equip signal, and the character panel's mediator.
/// </summary>
public class ArmoryContext : MVCSContext
{
    public ArmoryContext(ContextView view) : base(view)
    {
    }

    protected override void mapBindings()
    {
        injectionBinder.Bind<Signals.OnInventoryEquipItemSignal>().ToSingleton();
        mediationBinder.Bind<CharacterPopup>().To<CharacterPopupMediator>();
    }
}
