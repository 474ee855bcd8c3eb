using System;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Names an offer action as the offers' text form writes it.
/// </summary>
[AttributeUsage(AttributeTargets.Class)]
public class IAPOfferActionNameAttribute : Attribute
{
    public IAPOfferActionNameAttribute(string name)
    {
        Name = name;
    }

    public string Name { get; private set; }
}

/// <summary>
/// What one line of an offer grants once it is bought.
/// </summary>
public abstract class IAPOfferAction : ScriptableObject
{
    /// <summary>
    /// Takes the value written after the action's name; false when the value is not valid.
    /// </summary>
    public abstract bool initialize(string val);
    public abstract void unlock_from_purchase();

    /// <summary>
    /// Makes the action that carries that name, with its value; null when no action carries the
    /// name or the action refuses the value.
    /// </summary>
    public static IAPOfferAction create(string action_name, string val)
    {
        Type type = typeof(IAPOfferAction).Assembly.GetTypes().FirstOrDefault(x => !x.IsAbstract && typeof(IAPOfferAction).IsAssignableFrom(x) && x.GetCustomAttribute<IAPOfferActionNameAttribute>()?.Name == action_name);
        if (type == null) {
            Debug.LogWarning("No offer action is named " + action_name);
            return null;
        }

        IAPOfferAction action = (IAPOfferAction)Activator.CreateInstance(type);
        action.name = action_name;
        return action.initialize(val) ? action : null;
    }
}

public abstract class IAPOfferActionConsumable : IAPOfferAction
{
    public abstract int get_num_consumables();
}

/// <summary>
/// Something bought once and kept; a restore of the purchase unlocks it again through
/// unlock_from_update.
/// </summary>
public abstract class IAPOfferActionEntitlement : IAPOfferAction
{
    public abstract bool unlock_from_update();
    public abstract string get_entitlement_description();
    protected abstract bool is_entitlement_unlocked();
}
