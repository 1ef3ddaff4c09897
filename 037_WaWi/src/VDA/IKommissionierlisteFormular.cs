/*
 * Disposable contract with Show, where object.GetType already satisfies the declared GetType
 * member.
 */
using System;

namespace VDA
{
	public interface IKommissionierlisteFormular : IDisposable
	{
		void Show();
		Type GetType();
	}
}
