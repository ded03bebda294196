-- Tables of the plug-in's database (SQLite, one file behind all four DSNs).
--
-- The record sets read every table with SELECT * and take each value by its position, so the
-- column order below is the order of the ColumnNames enum (or of the literal row[i] reads) in
-- DataManager/src/DataManager/*RecSet.cs and FanEngineData.cs. Only the columns that a
-- WHERE or ORDER BY names must carry a particular name: CallingProgram (VersionAll,
-- FanAvailability), Sequence (FanCurveData) and Power1 (MotorPerformance).
--
-- Types are chosen for System.Data.Odbc over the SQLite3 ODBC driver, whose values reach the
-- parsers through ToString():
--   INTEGER -> Int32 ("630")   for ParseInteger and int.Parse (never store 1.5 or NULL there);
--   REAL    -> Double ("0.63") for ParseFloat and double.Parse;
--   BIT     -> Boolean ("True"/"False") for bool.Parse, ParseBoolAsBool and ParseBoolAsInt;
--   TEXT    -> String.
-- Tables that nothing reads (FanMotorCodeFormat, FanTypeXRef, MotorManufacturers,
-- PlugFanWallDimensions) are left out.

------------------------------------------------------------------ DSN PlugFanData

-- CustomerDataRecSet (FanEngineData.cs). Password is what the caller sends; OEMCustomer is the
-- customer code (empty means "invalid password"); FanCodeFormat doubles as the product group
-- (0 builds "GP" fan codes).
CREATE TABLE CustomerData (
    CustomerID          INTEGER NOT NULL,
    OEMCustomer         TEXT    NOT NULL,
    Password            TEXT    NOT NULL,
    CustomerModelCode   TEXT    NOT NULL,
    FanCodeFormat       INTEGER NOT NULL,
    MotorCodeFormat     INTEGER NOT NULL,
    FanMotorCodeFormat  INTEGER NOT NULL,
    FanCurveOptions     TEXT    NOT NULL,
    MainsPowerCalcType  TEXT    NOT NULL,
    CustomMotors        INTEGER NOT NULL
);

-- DataCreationMethodRecSet: configuration rows read by Initialise(string).
CREATE TABLE DataCreationMethod (
    Action  TEXT NOT NULL,
    Value   TEXT NOT NULL
);

-- DisallowedFanMotorsRecSet: -1 in FanID or CustomerID matches all.
CREATE TABLE DisallowedFanMotors (
    FanID       INTEGER NOT NULL,
    CustomerID  INTEGER NOT NULL,
    MotorCode   TEXT    NOT NULL
);

------------------------------------------------------------------ DSN exampleFans

-- ECoEffsRecSet: mains-power multiplier (A..F, 5th order in fan rpm / reference rpm) and
-- 0-10 V control voltage (A..D, cubic in rpm / max rpm). 0 in Frequency, Power or Poles is a
-- wildcard.
CREATE TABLE MotorPowerVoltageCoeffs (
    FanID           INTEGER NOT NULL,
    Frequency       INTEGER NOT NULL,
    Power           REAL    NOT NULL,
    Poles           INTEGER NOT NULL,
    PowerCoeffA     REAL NOT NULL,
    PowerCoeffB     REAL NOT NULL,
    PowerCoeffC     REAL NOT NULL,
    PowerCoeffD     REAL NOT NULL,
    PowerCoeffE     REAL NOT NULL,
    PowerCoeffF     REAL NOT NULL,
    VoltageCoeffA   REAL NOT NULL,
    VoltageCoeffB   REAL NOT NULL,
    VoltageCoeffC   REAL NOT NULL,
    VoltageCoeffD   REAL NOT NULL
);

-- FanAhuCasingCheckRecSet: casing limits per fan (mm); ConnectionMethod "RAL", "RLT_FW"
-- (fan wall cell) or "RLT_SF" (single fan).
CREATE TABLE PlugFanAhuCasingCheck (
    FanConstruction     INTEGER NOT NULL,
    FanSize             INTEGER NOT NULL,
    ConnectionMethod    TEXT    NOT NULL,
    MinWidth            INTEGER NOT NULL,
    MinHeight           INTEGER NOT NULL,
    WarnWidth           INTEGER NOT NULL,
    WarnHeight          INTEGER NOT NULL
);

-- FanAvailabilityRecSet, read with WHERE CallingProgram=1 (its enum calls column 1
-- "CallingProg", but the filter needs this name). CustomerID "*" = every customer.
CREATE TABLE FanAvailability (
    CustomerID      TEXT    NOT NULL,
    CallingProgram  INTEGER NOT NULL,
    FanID           INTEGER NOT NULL
);

-- FanCurveDataRecSet, read ORDER BY Sequence: airflow m3/s (ascending), static pressure Pa,
-- shaft power kW, sound power dB, static efficiency % at the fan's TestRPM.
CREATE TABLE FanCurveData (
    FanID       INTEGER NOT NULL,
    Sequence    INTEGER NOT NULL,
    Airflow     REAL    NOT NULL,
    Pressure    REAL    NOT NULL,
    Power       REAL    NOT NULL,
    Sound       REAL    NOT NULL,
    Efficiency  REAL    NOT NULL
);

-- FanCurveEquivalentsRecSet: FanID takes its curve (and power/voltage coefficients) from
-- EquivalentFanID. One row per FanID (a duplicate aborts CreateDataFiles).
CREATE TABLE FanCurveEquivalents (
    FanID           INTEGER NOT NULL PRIMARY KEY,
    EquivalentFanID INTEGER NOT NULL
);

-- FanDimensionsRecSet (mm).
CREATE TABLE FanDimensions (
    FanID   INTEGER NOT NULL,
    Length  INTEGER NOT NULL,
    Width   INTEGER NOT NULL,
    Height  INTEGER NOT NULL
);

-- FanEquivalentsRecSet: FanID takes its sound data (correction factors, RAL, boundary data)
-- from EquivalentFanID. One row per FanID.
CREATE TABLE SoundFanEquivalents (
    FanID           INTEGER NOT NULL PRIMARY KEY,
    EquivalentFanID INTEGER NOT NULL
);

-- FanMotorLinkDataRecSet: fixed fan + motor products. Control -1 = any control type;
-- MotorManufacturer is the motor type ID (0 = any); DBMotorCode and DIN are not read.
CREATE TABLE PlugFanMotorLink (
    CustomerID              INTEGER NOT NULL,
    FanMotorCode            TEXT    NOT NULL,
    FanCode                 TEXT    NOT NULL,
    MotorCode               TEXT    NOT NULL,
    Control                 INTEGER NOT NULL,
    DBMotorCode             TEXT    NOT NULL,
    MotorManufacturer       INTEGER NOT NULL,
    FanConstruction         INTEGER NOT NULL,
    Size                    INTEGER NOT NULL,
    MaxNeta                 REAL    NOT NULL,
    FMEG                    INTEGER NOT NULL,
    Airflow                 REAL    NOT NULL,
    Pressure                REAL    NOT NULL,
    Power                   REAL    NOT NULL,
    RPM                     INTEGER NOT NULL,
    InstallationCategory    TEXT    NOT NULL,
    EfficiencyCategory      INTEGER NOT NULL,
    VSD                     INTEGER NOT NULL,
    TUVClassification       TEXT    NOT NULL,
    DIN                     TEXT    NOT NULL
);

------------------------------------------------------------------ DSN FanCatalog

-- FanPerfRecSet. Diameters in m, inertia kg m2, inlet area m2, kW, m3/s, Pa; IEC limits are
-- motor shaft heights; 9999 in any q/p limit means "take the limits from the curve".
CREATE TABLE FanPerformance (
    FanID               INTEGER NOT NULL PRIMARY KEY,
    FanCode             TEXT    NOT NULL,
    FanFamily           TEXT    NOT NULL,
    FanFamilyID         INTEGER NOT NULL,
    Size                INTEGER NOT NULL,
    Impeller            TEXT    NOT NULL,
    MotorCode           TEXT    NOT NULL,
    ImpellerDiameter    REAL    NOT NULL,
    NominalDiameter     REAL    NOT NULL,
    FanConstruction     INTEGER NOT NULL,
    InertiaMoment       REAL    NOT NULL,
    InletArea           REAL    NOT NULL,
    TestRPM             REAL    NOT NULL,
    MinimumRPM          REAL    NOT NULL,
    MaximumRPM          REAL    NOT NULL,
    MinimumKW           REAL    NOT NULL,
    MaximumKW           REAL    NOT NULL,
    qLimMin             REAL    NOT NULL,
    qLimMax             REAL    NOT NULL,
    pLimMin             REAL    NOT NULL,
    pLimMax             REAL    NOT NULL,
    ShaftDiameter       REAL    NOT NULL,
    MINIECSize          REAL    NOT NULL,
    MAXIECSize          REAL    NOT NULL,
    SpeedCorrection     REAL    NOT NULL,
    MaximumSmokeRPM     REAL    NOT NULL,
    ATEXMaxkW           REAL    NOT NULL,
    NumberOfBlades      INTEGER NOT NULL,
    TaperHubAvailable   BIT     NOT NULL,
    ConeKFactor         REAL    NOT NULL,
    UseFanMotorLink     BIT     NOT NULL,
    UseFMEGLookUp       BIT     NOT NULL
);

-- FanWeightsRecSet: ModelCode as GenerateFanWeightCode builds it; ShaftHeight "*" = any motor.
CREATE TABLE FanWeights (
    ModelCode   TEXT NOT NULL,
    ShaftHeight TEXT NOT NULL,
    Weight      REAL NOT NULL
);

-- FrequencyConverterRecSet. STYR_Installed goes through bool.Parse and the currents and weight
-- through double.Parse, so none of them may be NULL.
CREATE TABLE FrequencyConverter (
    PhaseNumber         INTEGER NOT NULL,
    SupplyVoltage       INTEGER NOT NULL,
    Filter              TEXT    NOT NULL,
    OutputCurrent       REAL    NOT NULL,
    STYRcode            TEXT    NOT NULL,
    STYR_Installed      BIT     NOT NULL,
    ManufactureCode     TEXT    NOT NULL,
    InputCurrent        REAL    NOT NULL,
    MotorCable          TEXT    NOT NULL,
    FCIPClass           TEXT    NOT NULL,
    FCDimension         TEXT    NOT NULL,
    InputOutputSignals  TEXT    NOT NULL,
    Weight              REAL    NOT NULL
);

-- MinFMEGValuesRecSet: Para1..5 = product group, environment ("Normal", "Atex", "Smoke"),
-- impeller, test standard x2; "*" matches anything; first matching row wins.
CREATE TABLE MinFMEGValues (
    Para1                   TEXT    NOT NULL,
    Para2                   TEXT    NOT NULL,
    Para3                   TEXT    NOT NULL,
    Para4                   TEXT    NOT NULL,
    Para5                   TEXT    NOT NULL,
    MinFMEG                 INTEGER NOT NULL,
    FutureMinFMEG           INTEGER NOT NULL,
    InstallationCategory    TEXT    NOT NULL,
    PressureType            TEXT    NOT NULL
);

-- ModelCodeLookupRecSet: FreqConvConnection "FreqConv", "FCLoose", "FCNotSupplied",
-- "IntegralMotor" or "*"; ManufacturerID 0 = any.
CREATE TABLE ModelCodeLookup (
    BaseModelCode       TEXT    NOT NULL,
    ManufacturerID      INTEGER NOT NULL,
    FreqConvConnection  TEXT    NOT NULL,
    Variant1            TEXT    NOT NULL,
    Variant2            TEXT    NOT NULL,
    SpecificModelCode   TEXT    NOT NULL
);

-- MotorAvailabilityRecSet (read by CreateDataFiles and CreateMotorData). MotorManufacturerID
-- is the motor type ID of MotorPerformance.MotorTypeID. CustomerID "*" is honoured by the
-- fan-selection lookups; the password check of the motor data needs the customer's own ID
-- (motor type 0 passes that check for every password). ControlType "im" = integral motor.
CREATE TABLE MotorAvailability (
    CustomerID          TEXT    NOT NULL,
    FanFamilyID         INTEGER NOT NULL,
    FanConstruction     INTEGER NOT NULL,
    MotorManufacturerID INTEGER NOT NULL,
    MotorType           TEXT    NOT NULL,
    ATEXMotor           INTEGER NOT NULL,
    ControlType         TEXT    NOT NULL,
    SmokeMotor          INTEGER NOT NULL
);

-- MotorDependencyRecSet: which motor types a construction may use (-1 = every construction).
CREATE TABLE MotorDependency (
    MotorManufacturerID INTEGER NOT NULL,
    FanConstruction     INTEGER NOT NULL,
    FanFamily           TEXT    NOT NULL
);

------------------------------------------------------------------ DSN quavevelFans

-- MotorPerfRecSet (CreateMotorData), read ORDER BY Power1. Columns 24 and 48..52 are not read.
-- Efficiencies in %, currents A, torques as multiples of rated torque, lengths mm, weight kg.
CREATE TABLE MotorPerformance (
    MotorID                 INTEGER NOT NULL PRIMARY KEY,
    MotorTypeID             INTEGER NOT NULL,
    MotorTypeGroup          TEXT    NOT NULL,
    MotorCode               TEXT    NOT NULL,
    MotorCodeFormat         INTEGER NOT NULL,
    Phase                   INTEGER NOT NULL,
    Voltage                 INTEGER NOT NULL,
    MotorSpeedID            INTEGER NOT NULL,
    Poles                   INTEGER NOT NULL,
    Frequency               INTEGER NOT NULL,
    Mounting                TEXT    NOT NULL,
    Power1                  REAL    NOT NULL,
    Power2                  REAL    NOT NULL,
    RPM1                    REAL    NOT NULL,
    RPM2                    REAL    NOT NULL,
    Amp1                    REAL    NOT NULL,
    Amp2                    REAL    NOT NULL,
    StartingTorque          REAL    NOT NULL,
    StartingTorque2         REAL    NOT NULL,
    MaximumTorque           REAL    NOT NULL,
    MaximumTorque2          REAL    NOT NULL,
    ShaftDiameter           REAL    NOT NULL,
    ShaftHeight             REAL    NOT NULL,
    IECCode                 TEXT    NOT NULL,
    IECCodeFull             TEXT    NOT NULL,
    MotorShaftLength        REAL    NOT NULL,
    FRadial                 REAL    NOT NULL,
    BearingExponent         REAL    NOT NULL,
    Weight                  REAL    NOT NULL,
    Efficiency4_4           REAL    NOT NULL,
    Efficiency3_4           REAL    NOT NULL,
    Efficiency2_4           REAL    NOT NULL,
    Efficiency1_4           REAL    NOT NULL,
    Efficiency2speed4_4     REAL    NOT NULL,
    Efficiency2speed3_4     REAL    NOT NULL,
    Efficiency2speed2_4     REAL    NOT NULL,
    Efficiency2speed1_4     REAL    NOT NULL,
    OrderCode               TEXT    NOT NULL,
    ManufactureCode         TEXT    NOT NULL,
    MotorCodeSuffix         TEXT    NOT NULL,
    MotorPriceCode          TEXT    NOT NULL,
    MotorText1              TEXT    NOT NULL,
    MotorText2              TEXT    NOT NULL,
    Thermistor              INTEGER NOT NULL,
    ThermistorPricingCode   TEXT    NOT NULL,
    TempSensorAvailable     INTEGER NOT NULL,
    DirectDriveCode         TEXT    NOT NULL,
    MaxMotorRPM             INTEGER NOT NULL,
    CosFii1_100             REAL    NOT NULL,
    CosFii2_200             REAL    NOT NULL,
    Material                TEXT    NOT NULL,
    ChangeDate              TEXT    NOT NULL,
    Memo                    TEXT    NOT NULL,
    FanMotorCodeSuffix      TEXT    NOT NULL,
    EffClass                TEXT    NOT NULL,
    LubInterval             INTEGER NOT NULL,
    MotorLength             INTEGER NOT NULL
);

-- MotorPolesRecSet: only Family "GP" is read; DriveType is TranslateControlType's text
-- ("fi", "im", "none", "voltage", "loose") or "*"; the rpm bounds are exclusive.
CREATE TABLE MotorPoles (
    strFamily       TEXT    NOT NULL,
    strDriveType    TEXT    NOT NULL,
    intFrequency    INTEGER NOT NULL,
    intMinRPM       INTEGER NOT NULL,
    intMaxRPM       INTEGER NOT NULL,
    intPoles        INTEGER NOT NULL
);

-- PartLoadTableRecSet: minimum shaft/motor power fraction and SFP cut-off; Para2 "HPRESS"
-- rows serve the wall constructions.
CREATE TABLE PartLoadTable (
    FanFamily       TEXT NOT NULL,
    Para2           TEXT NOT NULL,
    PartLoadLimit   REAL NOT NULL,
    SFPLimit        REAL NOT NULL
);

-- PlugClassificationDataRecSet: Parameter1 is a prefix pattern on the fan code ("*" = any
-- character).
CREATE TABLE PlugClassification (
    Parameter1          TEXT NOT NULL,
    Parameter2          TEXT NOT NULL,
    TUVClassification   TEXT NOT NULL,
    DINClassification   TEXT NOT NULL
);

-- PlugFanTempLimitsRecSet: -1 / "*" are wildcards; the first matching row wins (°C).
CREATE TABLE PlugFanTempLimits (
    CustomerID          INTEGER NOT NULL,
    FanConstruction     INTEGER NOT NULL,
    Environment         INTEGER NOT NULL,
    MotorManufacturerID INTEGER NOT NULL,
    ControlType         TEXT    NOT NULL,
    Para5               TEXT    NOT NULL,
    MaxTemp             INTEGER NOT NULL,
    MinTemp             INTEGER NOT NULL,
    LabelText           TEXT    NOT NULL
);

-- PlugFanWallArrangementRecSet: Col1..Col5 = fans stacked in each column.
CREATE TABLE PlugFanWallArrangement (
    ArrangementNumber   INTEGER NOT NULL,
    FanConstruction     INTEGER NOT NULL,
    InsideAHU           BIT     NOT NULL,
    NumberOfFans        INTEGER NOT NULL,
    Col1                INTEGER NOT NULL,
    Col2                INTEGER NOT NULL,
    Col3                INTEGER NOT NULL,
    Col4                INTEGER NOT NULL,
    Col5                INTEGER NOT NULL,
    ArrangementCode     TEXT    NOT NULL
);

-- PowerFromMainsCoeffsRecSet: FanFamily is the calculation type the caller asks for
-- ("GM_GTE042", "GM_LT042", "CALC_NEW", "STD_CALC"); kW range is [min, max); coefficients
-- A..I of an 8th-order polynomial in the part-load fraction, highest power first.
CREATE TABLE PowerFromMainsCoeffsEx (
    UseAdjustedPower    TEXT NOT NULL,
    FanFamily           TEXT NOT NULL,
    HasVSD              BIT  NOT NULL,
    MotorKwMin          REAL NOT NULL,
    MotorKwMax          REAL NOT NULL,
    PoleNumber          TEXT NOT NULL,
    CoeffA              REAL NOT NULL,
    CoeffB              REAL NOT NULL,
    CoeffC              REAL NOT NULL,
    CoeffD              REAL NOT NULL,
    CoeffE              REAL NOT NULL,
    CoeffF              REAL NOT NULL,
    CoeffG              REAL NOT NULL,
    CoeffH              REAL NOT NULL,
    CoeffI              REAL NOT NULL
);

-- RALBasedSoundCorrectionRecSet: queried as [PlugRALBasedSoundCorrection]. SoundPoint 1 = outlet,
-- 2 = inlet; correction = a * RAL factor + b (dB per octave).
CREATE TABLE [PlugRALBasedSoundCorrection] (
    FanID       INTEGER NOT NULL,
    SoundPoint  INTEGER NOT NULL,
    MinRPM      INTEGER NOT NULL,
    MaxRPM      INTEGER NOT NULL,
    KMin        REAL    NOT NULL,
    KMax        REAL    NOT NULL,
    Octave1a    REAL NOT NULL,
    Octave2a    REAL NOT NULL,
    Octave3a    REAL NOT NULL,
    Octave4a    REAL NOT NULL,
    Octave5a    REAL NOT NULL,
    Octave6a    REAL NOT NULL,
    Octave7a    REAL NOT NULL,
    Octave8a    REAL NOT NULL,
    Octave1b    REAL NOT NULL,
    Octave2b    REAL NOT NULL,
    Octave3b    REAL NOT NULL,
    Octave4b    REAL NOT NULL,
    Octave5b    REAL NOT NULL,
    Octave6b    REAL NOT NULL,
    Octave7b    REAL NOT NULL,
    Octave8b    REAL NOT NULL
);

-- SoundBoundaryCorrectionRecSet: SoundPath "IN"/"OUT", Arrangement "AHU"/"WAL", BoundryType
-- "LOW"/"OPT"/"UPP"; octave deltas in dB for MinRPM < rpm <= MaxRPM.
CREATE TABLE SoundBoundryCorrection (
    FanID       INTEGER NOT NULL,
    SoundPath   TEXT    NOT NULL,
    Arrangement TEXT    NOT NULL,
    BoundryType TEXT    NOT NULL,
    MinRPM      INTEGER NOT NULL,
    MaxRPM      INTEGER NOT NULL,
    Octave1     REAL NOT NULL,
    Octave2     REAL NOT NULL,
    Octave3     REAL NOT NULL,
    Octave4     REAL NOT NULL,
    Octave5     REAL NOT NULL,
    Octave6     REAL NOT NULL,
    Octave7     REAL NOT NULL,
    Octave8     REAL NOT NULL
);

-- SoundBoundaryMultiplierRecSet: boundary airflows as multiples of the best-efficiency airflow,
-- transition band in %, boundary k factors (0 = derive them from the curve).
CREATE TABLE SoundBoundryMultipliers (
    FanID                   INTEGER NOT NULL,
    LowerBoundryMultiplier  REAL    NOT NULL,
    UpperBoundryMultiplier  REAL    NOT NULL,
    TransitionRegion        INTEGER NOT NULL,
    UpperKFactor            INTEGER NOT NULL,
    LowerKFactor            INTEGER NOT NULL
);

-- SoundCorrectionFactorsRecSet: octave spectrum relative to the total sound power (dB) for
-- MinRPM < rpm <= MaxRPM. SoundPoint 2 = inlet, 4 = outlet (1..6, 11..15 are also read).
CREATE TABLE SoundCorrectionFactors (
    FanID       INTEGER NOT NULL,
    SoundPoint  INTEGER NOT NULL,
    MinRPM      REAL    NOT NULL,
    MaxRPM      REAL    NOT NULL,
    Octave1     REAL NOT NULL,
    Octave2     REAL NOT NULL,
    Octave3     REAL NOT NULL,
    Octave4     REAL NOT NULL,
    Octave5     REAL NOT NULL,
    Octave6     REAL NOT NULL,
    Octave7     REAL NOT NULL,
    Octave8     REAL NOT NULL
);

-- VSDDataRecSet: keyed by the generated fan code (kW, A, kW).
CREATE TABLE PlugVSDData (
    FanMotorCode    TEXT NOT NULL,
    VSDPower        REAL NOT NULL,
    InputCurrent    REAL NOT NULL,
    FanPower        REAL NOT NULL
);

-- VersionRecSet, read with WHERE CallingProgram=1; only DataVersion is kept.
CREATE TABLE VersionAll (
    CallingProgram  INTEGER NOT NULL,
    DataVersion     TEXT    NOT NULL
);
