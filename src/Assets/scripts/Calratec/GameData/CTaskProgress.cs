/*
 * Tracks one task's progress: a completion flag stored as an int, a current count and a time
 * value.
 */
using UnityEngine;

namespace Calratec
{
	public class CTaskProgress
	{
		public int isComplete_;
		public int CurNum_;
		public float CurTime;

	}
}
