using System;

namespace DatabaseLibrary
{
	/// <summary>
	/// Names the database column a property of a record class is stored in.
	/// </summary>
	[AttributeUsage(AttributeTargets.Property | AttributeTargets.Field, AllowMultiple = false, Inherited = true)]
	public sealed class DbNamePropertyAttribute : Attribute
	{
		public DbNamePropertyAttribute(string DbName)
		{
			this.DbName = DbName;
		}

		public string DbName { get; }
	}
}
