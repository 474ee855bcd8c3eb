using System;
using System.Collections.Generic;
using System.Globalization;

/// <summary>
/// A tunable: a built-in default that a value delivered by the A/B service replaces. Every
/// variable registers under its remote key, so find reaches it by that key.
/// </summary>
public abstract class ABVariableBase
{
	private static readonly Dictionary<string, ABVariableBase> s_variables = new Dictionary<string, ABVariableBase>();

	protected ABVariableBase(string name)
	{
		Name = name;
		s_variables[name] = this;
	}

	public string Name
	{ get; private set; }

	/// <summary>
	/// Returns null when no variable has that key.
	/// </summary>
	public static ABVariableBase find(string name)
	{
		ABVariableBase variable = null;
		s_variables.TryGetValue(name, out variable);
		return variable;
	}

	/// <summary>
	/// Takes a value in the text form the A/B service delivers; null withdraws it, so the default
	/// is read again. Returns false, keeping the value as it was, when the text can't be read.
	/// </summary>
	public abstract bool set_remote_value(string text);
}

public abstract class ABVariable<T> : ABVariableBase
{
	private readonly T m_default_value;
	private T m_remote_value;
	private bool m_has_remote_value = false;

	protected ABVariable(string name, T default_value) : base(name)
	{
		m_default_value = default_value;
	}

	/// <summary>
	/// The delivered value once there is one, else the default, kept within the bounds.
	/// </summary>
	public T Value
	{
		get { return clamp(m_has_remote_value ? m_remote_value : m_default_value); }
	}

	public override bool set_remote_value(string text)
	{
		T value = default(T);
		if (text != null && !try_parse(text, out value))
		{
			return false;
		}

		m_remote_value = value;
		m_has_remote_value = text != null;
		return true;
	}

	public override string ToString()
	{
		return Convert.ToString(Value, CultureInfo.InvariantCulture);
	}

	protected abstract bool try_parse(string text, out T value);

	protected virtual T clamp(T value)
	{
		return value;
	}
}

public class ABVariableBool : ABVariable<bool>
{
	public ABVariableBool(string name, bool default_value) : base(name, default_value)
	{
	}

	protected override bool try_parse(string text, out bool value)
	{
		return bool.TryParse(text, out value);
	}
}

/// <summary>
/// A number kept within its bounds, where they are given.
/// </summary>
public abstract class ABVariableNumber<T> : ABVariable<T> where T : struct, IComparable<T>
{
	private readonly T? m_min;
	private readonly T? m_max;

	protected ABVariableNumber(string name, T default_value, T? min, T? max) : base(name, default_value)
	{
		m_min = min;
		m_max = max;
	}

	protected override T clamp(T value)
	{
		if (m_min.HasValue && value.CompareTo(m_min.Value) < 0)
		{
			return m_min.Value;
		}
		return m_max.HasValue && value.CompareTo(m_max.Value) > 0 ? m_max.Value : value;
	}
}

public class ABVariableInt : ABVariableNumber<int>
{
	public ABVariableInt(string name, int default_value, int? min = null, int? max = null) : base(name, default_value, min, max)
	{
	}

	protected override bool try_parse(string text, out int value)
	{
		return int.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out value);
	}
}

public class ABVariableFloat : ABVariableNumber<float>
{
	public ABVariableFloat(string name, float default_value, float? min = null, float? max = null) : base(name, default_value, min, max)
	{
	}

	protected override bool try_parse(string text, out float value)
	{
		return float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out value);
	}
}

public class ABVariableString : ABVariable<string>
{
	public ABVariableString(string name, string default_value) : base(name, default_value)
	{
	}

	protected override bool try_parse(string text, out string value)
	{
		value = text;
		return true;
	}
}

/// <summary>
/// Delivered as one entry a line.
/// </summary>
public class ABVariableArrayString : ABVariable<string[]>
{
	public ABVariableArrayString(string name, string[] default_value) : base(name, default_value)
	{
	}

	protected override bool try_parse(string text, out string[] value)
	{
		value = text.Split('\n');
		return true;
	}

	public override string ToString()
	{
		return string.Join(", ", Value);
	}
}
