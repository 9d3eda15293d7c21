/*
 * Four unsigned 32-bit fields laid out in declaration order.
 */
using UnityEngine;
using System;
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential)]
internal struct ABCDStruct 
{
	public UInt32 A ;
	public UInt32 B;
	public UInt32 C ;
	public UInt32 D;
}
