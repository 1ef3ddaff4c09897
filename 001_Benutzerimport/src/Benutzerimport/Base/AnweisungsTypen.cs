/*
 * Each member has an explicit value; None is -1 and the other twenty are positive and distinct,
 * with Var to Telefonnummer running 20 to 25.
 */
using System;

namespace Benutzerimport.Base
{
	public enum AnweisungsTypen
	{
		None=-1,
		Write=1011262171,
		Read=1262171,
		NameSplit=262171,
		Read_=1835033,
		Set=262169,
		Wahr_Falsch_setzten=125,
		Append=1262169,
		SetIndex=11262171,
		AppendIndex=111262171,
		Math=11125,
		For=1835039,
		Counter=17,
		Length=1119,
		AllocationFromDatabase=786457,
		Var=20,
		AppendVar=21,
		SetVar=22,
		Break=23,
		Continue=24,
		Telefonnummer=25
	}
}
