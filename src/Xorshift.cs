using UnityEngine;

public class Xorshift {

	private uint w;
	private uint x;
	private uint y;
	private uint z;

	/// <summary>
	/// Initializes a new instance of the <see cref="Xorshift"/> class.
	/// with a default seed equal to 1234567890
	/// </summary>
	public Xorshift() : this(1234567890u) {}
	
	/// <summary>
	/// Initializes a new instance of the <see cref="Xorshift"/> class.
	/// with a seed of your choice
	/// </summary>
	/// <param name="seed">Seed value (unsigned 32 bits)</param>
	public Xorshift(uint seed) {
		// All four state words come from the one seed, so equal seeds always replay the same
		// sequence.
		w = seed;
		x = (seed << 16) + (seed >> 16);
		y = w + x;
		z = x ^ y;
	}
	
	/// <summary>
	/// Set a new seed for this number generator
	/// </summary>
	public uint Seed {
		set{
			this.w = value;
			this.x = (value << 16) + (value >> 16);
			this.y = w + x;
			this.z = x ^ y;
		}
	}
	
	/// <summary>
	/// Return a random number
	/// </summary>
	/// <returns>Next number in the random sequence</returns> 
	private uint Next()
	{
		// Xorshift128 step: the oldest word is mixed with the newest and the state shifts down one
		// place.
		uint a = (x ^ (x << 11));
		x = y;
		y = z;
		z = w;
		return w = (w ^ (w >> 19)) ^ (a ^ (a >> 8));
	}
	
	/// <summary>
	/// すべて0.0f~1.0f
	/// </summary>
	private float FlatNext(){
		// Dividing by uint.MaxValue lets the result reach exactly 1.0 when Next returns the
		// maximum.
		return (float)Next() / (float)(uint.MaxValue);
	}
	
	/// <summary>
	/// Return a random number within a specified range
	/// </summary>
	/// <param name="minValue">Minimum value</param>
	/// <param name="maxValue">Maximum value</param>
	public float getfRange(float minValue,float maxValue){
		return ((float)Next() / (float)uint.MaxValue) * ((float)(maxValue) - (float)(minValue)) + (float)(minValue);
	}
	
	/// <summary>
	/// The shift keeps the value non-negative before the int cast; the result lies in [minValue,
	/// maxValue) and equal bounds divide by zero.
	/// </summary>
	public int getiRange(int minValue,int maxValue){
		return (int)(Next() >> 1) % ((int)maxValue - (int)minValue) + (int)minValue;
	}
	
	public float getFlatfRange(float minValue,float maxValue){
		return FlatNext() * ((float)(maxValue) - (float)(minValue)) + (float)(minValue);
	}
	
	public int getFlatiRange(int minValue,int maxValue){
		// Truncation makes maxValue reachable only when FlatNext returns exactly 1.0.
		return (int)(FlatNext() * ((int)maxValue - (int)minValue)) + (int)minValue;
	}
	
}
