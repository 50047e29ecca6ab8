/*
 * Groups sample arrays, byte arrays, byte flags, an index and index and weight arrays into one
 * value type with public fields and no behavior. Assigning or passing it copies the array
 * references, not the arrays, so the copies share contents. A default instance holds null arrays
 * and zeros.
 */
using System;
using System.Printing;
using System.Windows;
using System.Windows.Markup;
using System.Windows.Interop;
using System.Windows.Xps;
using System.Windows.Xps.Packaging;

public struct DataBuffers {
	public double[] Samples01;
	public double[] Samples02;
	public double[] Samples03;
	public double[] Samples04;
	public double[] Samples05;
	public byte[] Blob01;
	public byte[] Blob02;
	public byte[] Blob03;
	public byte[] Blob04;
	public byte[] Blob05;
	public byte[] Blob06;
	public byte[] Blob07;
	public byte[] Blob08;
	public byte[] Blob09;
	public byte[] Blob10;
	public byte[] Blob11;
	public byte[] Blob12;
	public byte[] Blob13;
	public byte[] Blob14;
	public byte Flag01;
	public byte Flag02;
	public byte Flag03;
	public byte Flag04;
	public byte Flag05;
	public byte Flag06;
	public byte Flag07;
	public byte Flag08;
	public int Index;
	public int[] Indices;
	public float[] Weights;
}
