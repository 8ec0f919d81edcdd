namespace QSFPuserGUI.app_code
{
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Forms;
    using System.Windows.Forms.DataVisualization.Charting;

    /// <summary>
    /// Flags up to bit 31, but the MSAManager helpers cast them to byte, so only BIT0..BIT7 have an
    /// effect there.
    /// </summary>
    public enum BITS : uint
    {
        BIT0 = 0x0001,
        BIT1 = 0x0002,
        BIT2 = 0x0004,
        BIT3 = 0x0008,
        BIT4 = 0x0010,
        BIT5 = 0x0020,
        BIT6 = 0x0040,
        BIT7 = 0x0080,
        BIT8 = 0x0100,
        BIT9 = 0x0200,
        BIT10 = 0x0400,
        BIT11 = 0x0800,
        BIT12 = 0x1000,
        BIT13 = 0x2000,
        BIT14 = 0x4000,
        BIT15 = 0x8000,
        BIT16 = 0x10000,
        BIT17 = 0x20000,
        BIT18 = 0x40000,
        BIT19 = 0x80000,
        BIT20 = 0x100000,
        BIT21 = 0x200000,
        BIT22 = 0x400000,
        BIT23 = 0x800000,
        BIT24 = 0x1000000,
        BIT25 = 0x2000000,
        BIT26 = 0x4000000,
        BIT27 = 0x8000000,
        BIT28 = 0x10000000,
        BIT29 = 0x20000000,
        BIT30 = 0x40000000,
        BIT31 = 0x80000000
    };
    /// <summary>
    /// Codes sit in bits 7..4 with the low nibble zero, so a raw register byte must be masked with
    /// 0xF0 before it matches a member.
    /// </summary>
    public enum DeviceTechnology : byte
    {
        VCSEL_850nm = 0b_0000_0000,         //0000 - Device Technology: 850 nm VCSEL
        VCSEL_1310nm = 0b_0001_0000,        //0001 - Device Technology: 1310 nm VCSEL
        VCSEL_1550nm = 0b_0010_0000,        //0010 - Device Technology: 1550 nm VCSEL
        FP_1310nm = 0b_0011_0000,           //0011 - Device Technology: 1310 nm FP
        DFB_1310nm = 0b_0100_0000,          //0100 - Device Technology: 1310 nm DFB
        DFB_1550nm = 0b_0101_0000,          //0101 - Device Technology: 1550 nm DFB
        EML_1310nm = 0b_0110_0000,          //0110 - Device Technology: 1310 nm EML
        EML_1550nm = 0b_0111_0000,          //0111 - Device Technology: 1550 nm EML
        Copper_or_others = 0b_1000_0000,    //1000 - Device Technology: Copper or others
        DFB_1490nm = 0b_1001_0000,          //1001 - Device Technology: 1490 nm DFB
        Copper_Cable_Unequalized = 0b_1010_0000,    //1010 - Copper (Unequalized) / Device Technology: Copper cable unequalized  
        Copper_Cable_Passive_Equalized = 0b_1011_0000,       //1011 - Copper Copper Cable Passive Equalized
        Copper_Cable_near_and_far_end_equalizers = 0b_1100_0000,    //1100 - Copper Copper Cable, near and far end limiting active equalizers
        Copper_Cable_far_end_equalizers = 0b_1101_0000,      //1101 - Copper Copper Cable, far end limiting active equalizers
        Copper_Cables_near_end_equalizer = 0b_1110_0000,     //1110 - Copper Copper Cables, near end limiting active equalizers
        Reserved = 0b_1111_0000         //1111 - Reserved
    }
    /// <summary>
    /// Casting a byte with no member gives a bare number from ToString. Reserved (0x0E) and
    /// Vendor_specific (0x80) name only the first value of their ranges, and ConnectorID maps the
    /// whole ranges to them.
    /// </summary>
    public enum Connector : byte
    {
        Unknown = 0x0,                      //Connector type: Unknown
        SC = 0x1,                           //Connector type: SC
        FC_Style_1 = 0x2,                   //Connector type: FC Style 1 copper
        FC_Style_2 = 0x3,                   //Connector type: FC Style 2 copper
        BNC_TNC = 0x4,                      //Connector type: BNC/TNC
        FC_coax_headers = 0x5,              //Connector type: FC coax headers
        Fiberjack = 0x6,                    //Connector type: Fiber jack
        LC = 0x7,                           //Connector type: LC
        MT_RJ = 0x8,                        //Connector type: MT-RJ
        MU = 0x9,                           //Connector type: MU
        SG = 0xa,                           //Connector type: SG
        Optical_Pigtail = 0xb,              //Connector type: Optical pigtail
        MPO_1x12 = 0xc,                     //Connector type: MPO 1x12
        MPO_2x16 = 0xd,                     //Connector type: MPO 2x16
        Reserved = 0xe,                     //Connector type: (Reserved)
        HSSDC_II = 0x20,                    //Connector type: HSSDC II
        Copper_pigtail = 0x21,              //Connector type: Copper pigtail
        RJ45 = 0x22,                        //Connector type: RJ45
        No_separable_connector = 0x23,      //Connector type: No separable connector
        MXC_2x16 = 0x24,                    //Connector type: MXC 2x16
        Vendor_specific = 0x80              //Connector type: Vendor specific 
    }
    /// <summary>
    /// RESERVED and VENDOR_SPECIFIC hold only the first code of 0x13..0x7F and 0x80..0xFF; ModuleID
    /// maps every code in those ranges to them.
    /// </summary>
    public enum Identifier : byte            //Mapping of first byte of Page 128 to 
    {
        UNKOWN = 0x0,                       // Unknown or unspecified******
        GBIC = 0x1,                       // GBIC******
        MODULE_SOLDERED = 0x2,        // Module/connector soldered to motherboard******
        SFP = 0x3,                       // SFP******
        XB1_300 = 0x4,                    // 300 pin XBI******
        XENPAK = 0x5,                         // XENPAK******
        XFP = 0x6,                       // XFP******
        XFF = 0x7,                       // XFF******
        XFP_E = 0x8,                     // XFP-E******
        XPAK = 0x9,                       // XPAK******
        X2 = 0xa,                       // X2******
        DWDM_SFP = 0xb,                         // DWDM-SFP******
        QSFP = 0xc,                       // QSFP******
        QSFP_Plus = 0xd,                        // QSFP+******
        CXP = 0xe,                       // CXP******
        HD_4X = 0xf,                        // Shielded Mini Multilane HD 4X
        HD_8X = 0x10,                      // Shielded Mini Multilane HD 8X
        QSFP_28 = 0x11,                      // QSFP28
        CXP_28 = 0x12,                      // CXP2 (aka CXP28)

        /* 0x13-0x7f : Reserved
         
         * */



        /*0x80-0xff: Vendor-specific*******/
        RESERVED= 0x13,
        VENDOR_SPECIFIC = 0x80
    }

    /// <summary>
    /// Only 0x08 has the Reserved name; higher values cast to this enum print as bare numbers.
    /// </summary>
    public enum EncodingValues : byte
    {
        Unspecified = 0x00,                       // Unspecified
        _8B10B = 0x01,                       // 8B/10B
        _4B5B = 0x02,                      // 4B/5B
        NRZ = 0x03,                        // NRZ
        SONET_Scrambled = 0x04,                   // SONET Scrambled
        _64B66B = 0x05,                       // 64B/66B
        Manchester = 0x06,                  // Manchester   
        _256B_257B = 0x07,
        Reserved = 0x08
    }
}
