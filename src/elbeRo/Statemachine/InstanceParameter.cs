namespace elbeRo.Statemachine
{
	/// <summary>
	/// Any object (a record, a runtime...), which no asset can hold: always linked, never constant, like
	/// TriggerParameter; it uses the instance slot and reads null while unlinked.
	/// </summary>
	[System.Serializable]
	public sealed class InstanceParameter : AbstractParameter
	{
		public InstanceParameter()
		{
			constant = false;
		}

		public object Value
		{
			get { return parameter != null ? parameter.InstanceValue : null; }
			set
			{
				if (parameter != null)
					parameter.InstanceValue = value;
			}
		}
	}
}//#End of namespace
