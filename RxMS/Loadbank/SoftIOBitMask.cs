using System;

namespace RxMS.Loadbank
{
  /// <summary>
  /// A unit's soft IO word: bits 0-3 are control bits, bits 4-31 are the load steps (bit 4 is the
  /// first step). Step members are named by their bit value.
  /// </summary>
  [Flags]
  public enum SoftIOBitMask : uint
  {
    none = 0,
    NA = none,

    /// <summary>Unit powered and under remote control.</summary>
    powerON = 1u << 0,
    IsoConfig = powerON,
    /// <summary>Blowers (cooling) on; reported back as flow detected on liquid-cooled units.</summary>
    powerFans = 1u << 1,
    RemoteMode = powerFans,
    FLOW_RATE_DETECTED = powerFans,
    /// <summary>Range switch (second tap / voltage mode).</summary>
    is240 = 1u << 2,
    DualAxisMode = is240,
    /// <summary>On-board switching in use (three-phase); clear means single-phase mode.</summary>
    UseOB1 = 1u << 3,
    IsSwitchingOperational = UseOB1,
    SinglePhaseModeEnable = UseOB1,

    WhatStep16b = 1u << 4,
    WhatStep32b = 1u << 5,
    WhatStep64b = 1u << 6,
    WhatStep128b = 1u << 7,
    WhatStep256b = 1u << 8,
    WhatStep512b = 1u << 9,
    WhatStep1024b = 1u << 10,
    WhatStep2048b = 1u << 11,
    WhatStep4096b = 1u << 12,
    WhatStep8192b = 1u << 13,
    WhatStep16384b = 1u << 14,
    WhatStep32768b = 1u << 15,
    WhatStep65536b = 1u << 16,
    WhatStep131072b = 1u << 17,
    WhatStep262144b = 1u << 18,
    WhatStep524288b = 1u << 19,
    WhatStep1048576b = 1u << 20,
    WhatStep2097152b = 1u << 21,
    WhatStep4194304b = 1u << 22,
    WhatStep8388608b = 1u << 23,
    WhatStep16777216b = 1u << 24,
    WhatStep33554432b = 1u << 25,
    WhatStep67108864b = 1u << 26,
    WhatStep134217728b = 1u << 27,
    WhatStep268435456b = 1u << 28,
    WhatStep536870912b = 1u << 29,
    WhatStep1073741824b = 1u << 30,
    WhatStep2147483648b = 1u << 31,

    /// <summary>First step (step index 0).</summary>
    WhatStep0b = WhatStep16b,
    /// <summary>Step index 25.</summary>
    WhatStep25b = WhatStep536870912b,

    /// <summary>Every step bit of a row.</summary>
    MaskEverythingInThisRowRamOnly = 0xFFFFFFF0u,
  }
}
