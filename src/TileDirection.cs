/// <summary>
/// Four-bit mask values with l=1, d=2, r=4, u=8; _urdlh alone is 16.
/// </summary>
public enum TileDirection
{
	_0000,
	_000l,
	_00d0,
	_00dl,
	_0r00,
	_0r0l,
	_0rd0,
	_0rdl,
	_u000,
	_u00l,
	_u0d0,
	_u0dl,
	_ur00,
	_ur0l,
	_urd0,
	_urdl,
	_urdlh=16
}
