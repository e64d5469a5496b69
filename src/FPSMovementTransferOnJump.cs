/*
 * Four serializable modes; None is first, so it is the zero default.
 */
using System;

[Serializable]
public enum FPSMovementTransferOnJump
{
	None,
	InitTransfer,
	PermaTransfer,
	PermaLocked
}
