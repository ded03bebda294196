-- Small sample data set for the plug-in (see schema.sql for units and column meanings).
--
-- Customer:   ID 101, password "DEMO", customer code "DEMO" (product group 0 = "GP" codes).
--             No customer row carries the built-in motor-data password of the code; with that
--             password only motor type 0 passes the motor-data password check.
-- Fans:       GP family (FanFamilyID 6), standard plug fans (FanConstruction 0 = FcHorz),
--             impeller "EB", fan ID = 73000 + nominal size, fan code "GPEB-1-00-<size>":
--               73500 GPEB-1-00-500  D 0.50 m  test 2000 rpm  max 2900 rpm  (customer 101 only)
--               73630 GPEB-1-00-630  D 0.63 m  test 1450 rpm  max 2350 rpm  (every customer)
--               73800 GPEB-1-00-800  D 0.80 m  test 1100 rpm  max 1850 rpm  (every customer)
--             The code turns a fan code into "GPEB-1-00-630-11-0" (size at 10..12, IEC/10,
--             "-0"), which GetFanIDFromModelCode maps back to 73000 + 630.
-- Motors:     400 V, 3 phase, 50 Hz. Motor type (MotorTypeID = MotorAvailability's
--             MotorManufacturerID) 0 = IE3 AC, open to everyone; 12 = IE4 AC, customer 101
--             only; 31 = EC motor ("im" = integral motor), 3.0 kW at 2100 rpm.
--             Motor code (20 characters): AC<poles>P<kW x 10, 4 digits>-<frame>-<mounting>-
--             <voltage code>-<thermistor>-<IE class>, e.g. AC4P0030-100-B-1-0-3. Character 13
--             is the mounting letter (compared as "c"), length-5 the voltage code (1 below frame
--             101, 2 from 101 at 400 V / 50 Hz), length-3 the thermistor digit.

------------------------------------------------------------------ PlugFanData

INSERT INTO CustomerData VALUES (101, 'DEMO', 'DEMO', 'DEMO', 0, 1, 0, '', 'STD_CALC', 0);

-- An empty DataPath keeps the path the caller passes to Initialise / CreateDataFiles.
INSERT INTO DataCreationMethod VALUES ('RunMethod', 'File');
INSERT INTO DataCreationMethod VALUES ('CreateDataFiles', 'Yes');
INSERT INTO DataCreationMethod VALUES ('DataFileName', 'CentriFlowData.djs');
INSERT INTO DataCreationMethod VALUES ('DataPath', ''); -- set to db/build/data/ by setup.sh
INSERT INTO DataCreationMethod VALUES ('MotorDataQry', '');
INSERT INTO DataCreationMethod VALUES ('FanDataQry', '');

-- The 7.5 kW two-pole motor is not offered on the 500 fan, for any customer.
INSERT INTO DisallowedFanMotors VALUES (73500, -1, 'AC2P0075-132-B-2-0-3');

------------------------------------------------------------------ exampleFans

-- EC motor on the 500 fan: mains-power multiplier 1.12 at full speed (1.25 - 0.20 r + 0.07 r^2),
-- control voltage 10 V at maximum speed.
INSERT INTO MotorPowerVoltageCoeffs VALUES (73500, 50, 3.0, 4, 0, 0, 0, 0.07, -0.2, 1.25, 0, -1.5, 11.5, 0);

INSERT INTO PlugFanAhuCasingCheck VALUES (0, 500, 'RAL',     750,  750,  900,  900);
INSERT INTO PlugFanAhuCasingCheck VALUES (0, 500, 'RLT_FW',  650,  650,  750,  750);
INSERT INTO PlugFanAhuCasingCheck VALUES (0, 500, 'RLT_SF',  700,  700,  850,  850);
INSERT INTO PlugFanAhuCasingCheck VALUES (0, 630, 'RAL',     950,  950, 1130, 1130);
INSERT INTO PlugFanAhuCasingCheck VALUES (0, 630, 'RLT_FW',  800,  800,  950,  950);
INSERT INTO PlugFanAhuCasingCheck VALUES (0, 630, 'RLT_SF',  880,  880, 1060, 1060);
INSERT INTO PlugFanAhuCasingCheck VALUES (0, 800, 'RAL',    1200, 1200, 1440, 1440);
INSERT INTO PlugFanAhuCasingCheck VALUES (0, 800, 'RLT_FW', 1000, 1000, 1200, 1200);
INSERT INTO PlugFanAhuCasingCheck VALUES (0, 800, 'RLT_SF', 1120, 1120, 1340, 1340);

INSERT INTO FanAvailability VALUES ('101', 1, 73500);
INSERT INTO FanAvailability VALUES ('*',   1, 73630);
INSERT INTO FanAvailability VALUES ('*',   1, 73800);
INSERT INTO FanAvailability VALUES ('*',   2, 73500);   -- another calling program; filtered out

-- Ten points per fan at its TestRPM (m3/s, Pa, kW, dB, %), from one dimensionless curve:
-- psi = 0.80 - 0.5 phi - 5.5 phi^2, best efficiency at phi = 0.16; power = q p / eta.
INSERT INTO FanCurveData VALUES (73500,  1, 0.617, 1234.0, 1.295, 92.2, 58.8);
INSERT INTO FanCurveData VALUES (73500,  2, 0.891, 1176.7, 1.639, 92.7, 64.0);
INSERT INTO FanCurveData VALUES (73500,  3, 1.165, 1106.5, 1.908, 92.9, 67.6);
INSERT INTO FanCurveData VALUES (73500,  4, 1.439, 1023.5, 2.118, 92.8, 69.6);
INSERT INTO FanCurveData VALUES (73500,  5, 1.713,  927.6, 2.272, 92.7, 70.0);
INSERT INTO FanCurveData VALUES (73500,  6, 1.988,  818.8, 2.367, 92.4, 68.8);
INSERT INTO FanCurveData VALUES (73500,  7, 2.262,  697.1, 2.390, 92.0, 66.0);
INSERT INTO FanCurveData VALUES (73500,  8, 2.536,  562.6, 2.317, 91.2, 61.6);
INSERT INTO FanCurveData VALUES (73500,  9, 2.810,  415.2, 2.098, 89.8, 55.6);
INSERT INTO FanCurveData VALUES (73500, 10, 3.084,  255.0, 1.637, 87.0, 48.0);
INSERT INTO FanCurveData VALUES (73630,  1, 0.895, 1029.8, 1.502, 92.3, 61.3);
INSERT INTO FanCurveData VALUES (73630,  2, 1.292,  981.9, 1.902, 92.8, 66.7);
INSERT INTO FanCurveData VALUES (73630,  3, 1.690,  923.4, 2.215, 92.9, 70.5);
INSERT INTO FanCurveData VALUES (73630,  4, 2.087,  854.1, 2.458, 92.9, 72.5);
INSERT INTO FanCurveData VALUES (73630,  5, 2.485,  774.0, 2.637, 92.7, 72.9);
INSERT INTO FanCurveData VALUES (73630,  6, 2.883,  683.3, 2.747, 92.5, 71.7);
INSERT INTO FanCurveData VALUES (73630,  7, 3.280,  581.7, 2.774, 92.0, 68.8);
INSERT INTO FanCurveData VALUES (73630,  8, 3.678,  469.5, 2.688, 91.2, 64.2);
INSERT INTO FanCurveData VALUES (73630,  9, 4.075,  346.5, 2.435, 89.8, 58.0);
INSERT INTO FanCurveData VALUES (73630, 10, 4.473,  212.8, 1.899, 87.0, 50.1);
INSERT INTO FanCurveData VALUES (73800,  1, 1.390,  955.6, 2.108, 93.5, 63.0);
INSERT INTO FanCurveData VALUES (73800,  2, 2.007,  911.2, 2.668, 94.0, 68.5);
INSERT INTO FanCurveData VALUES (73800,  3, 2.625,  856.9, 3.107, 94.2, 72.4);
INSERT INTO FanCurveData VALUES (73800,  4, 3.242,  792.6, 3.449, 94.1, 74.5);
INSERT INTO FanCurveData VALUES (73800,  5, 3.860,  718.3, 3.700, 94.0, 74.9);
INSERT INTO FanCurveData VALUES (73800,  6, 4.478,  634.1, 3.854, 93.7, 73.7);
INSERT INTO FanCurveData VALUES (73800,  7, 5.095,  539.9, 3.892, 93.3, 70.7);
INSERT INTO FanCurveData VALUES (73800,  8, 5.713,  435.7, 3.772, 92.5, 66.0);
INSERT INTO FanCurveData VALUES (73800,  9, 6.331,  321.5, 3.416, 91.1, 59.6);
INSERT INTO FanCurveData VALUES (73800, 10, 6.948,  197.4, 2.665, 88.3, 51.5);

-- 63630 is the same 630 fan in the second ID range (63000 + size) that GetFanIDFromModelCode
-- uses for the "JONKOPING2" customer code; it has no curve of its own.
INSERT INTO FanCurveEquivalents VALUES (63630, 73630);

INSERT INTO FanDimensions VALUES (73500,  600,  750,  750);
INSERT INTO FanDimensions VALUES (73630,  700,  900,  900);
INSERT INTO FanDimensions VALUES (73800,  850, 1120, 1120);

-- The geometrically similar 500 and 800 fans use the 630's sound spectra and boundary data.
INSERT INTO SoundFanEquivalents VALUES (73500, 73630);
INSERT INTO SoundFanEquivalents VALUES (73800, 73630);
INSERT INTO SoundFanEquivalents VALUES (63630, 73630);

-- Two fixed products for customer 101: the 630 with the IE4 4 kW motor (any control) and the
-- 500 with the EC motor (integral motor control). Peak figures are at the motor's speed; MaxNeta
-- is the overall static efficiency in %, VSD 2 = without drive, EfficiencyCategory 1 = static.
INSERT INTO PlugFanMotorLink VALUES (101, 'GPEB-1-00-630-11-0', 'GPEB-1-00-630', 'AC4P0040-112-B-2-0-4', -1, 'AC4P0040-112-B-2-0-4', 12, 0, 630, 63.3, 68, 2.511, 790.1, 3.135, 1465, 'A', 1, 2, 'VDI 6022-1', 'DIN EN 1886');
INSERT INTO PlugFanMotorLink VALUES (101, 'GPEB-1-00-500-10-E', 'GPEB-1-00-500', 'EC4P0030-100-B-1-0-5',  1, 'EC4P0030-100-B-1-0-5', 31, 0, 500, 62.4, 68, 1.799, 1022.7, 2.946, 2100, 'A', 1, 1, 'VDI 6022-1', 'DIN EN 1886');
-- Model code (issue 6): the 630 + IE4 4 kW product with frequency converter (Control 0 = FreqConv,
-- VSD 1), under the specific model code that ModelCodeLookup gives for it. A selection with that
-- code takes its motors from the link row whose FanMotorCode is the code.
INSERT INTO PlugFanMotorLink VALUES (101, 'GPEB-1-00-630-11-F', 'GPEB-1-00-630', 'AC4P0040-112-B-2-0-4',  0, 'AC4P0040-112-B-2-0-4', 12, 0, 630, 63.3, 68, 2.511, 790.1, 3.135, 1465, 'A', 1, 1, 'VDI 6022-1', 'DIN EN 1886');

------------------------------------------------------------------ FanCatalog

-- FanID, FanCode, FanFamily, FanFamilyID, Size, Impeller, MotorCode, ImpellerDiameter,
-- NominalDiameter, FanConstruction, InertiaMoment, InletArea, TestRPM, MinimumRPM, MaximumRPM,
-- MinimumKW, MaximumKW (curve maximum at MaximumRPM), qLimMin, qLimMax, pLimMin, pLimMax (curve
-- ends), ShaftDiameter (mm), MINIECSize, MAXIECSize, SpeedCorrection, MaximumSmokeRPM,
-- ATEXMaxkW, NumberOfBlades, TaperHubAvailable, ConeKFactor, UseFanMotorLink, UseFMEGLookUp.
-- MotorCode stays empty: a value there would restrict the fan to that one motor.
INSERT INTO FanPerformance VALUES (73500, 'GPEB-1-00-500', 'GP', 6, 500, 'EB', '', 0.50, 0.50, 0, 0.55, 0.096, 2000, 300, 2900, 0.05,  7.3, 0.617, 3.084, 1234.0, 255.0, 28, 80, 132, 1.0, 2600,  5.5, 7, 0, 9.8, 0, 0);
INSERT INTO FanPerformance VALUES (73630, 'GPEB-1-00-630', 'GP', 6, 630, 'EB', '', 0.63, 0.63, 0, 1.45, 0.153, 1450, 300, 2350, 0.08, 11.8, 0.895, 4.473, 1029.8, 212.8, 38, 90, 160, 1.0, 2100, 11.0, 7, 1, 6.2, 0, 0);
INSERT INTO FanPerformance VALUES (73800, 'GPEB-1-00-800', 'GP', 6, 800, 'EB', '', 0.80, 0.80, 0, 3.90, 0.246, 1100, 250, 1850, 0.12, 18.5, 1.390, 6.948,  955.6, 197.4, 42, 100, 180, 1.0, 1650, 18.5, 7, 1, 3.8, 0, 0);

-- Weight codes as GenerateFanWeightCode builds them ("GPEB" + "00" + "1" + size); the first
-- matching row wins, so the shaft-height row comes before the "*" row.
INSERT INTO FanWeights VALUES ('GPEB001500', '*',   36.0);
INSERT INTO FanWeights VALUES ('GPEB001630', '132', 58.0);
INSERT INTO FanWeights VALUES ('GPEB001630', '*',   54.0);
INSERT INTO FanWeights VALUES ('GPEB001800', '*',   82.0);

INSERT INTO FrequencyConverter VALUES (3, 400, 'C2',  9.0, 'FC-4.0', 1, 'FCV-400-4.0', 8.3,  'screened 4G1.5', 'IP55', '230x130x180', '0-10V / 4-20mA / Modbus RTU', 3.9);
INSERT INTO FrequencyConverter VALUES (3, 400, 'C2', 16.0, 'FC-7.5', 1, 'FCV-400-7.5', 15.0, 'screened 4G2.5', 'IP55', '260x170x200', '0-10V / 4-20mA / Modbus RTU', 6.8);
INSERT INTO FrequencyConverter VALUES (1, 230, 'C1',  7.0, 'FC-1.5', 0, 'FCV-230-1.5', 13.5, 'screened 3G1.5', 'IP20', '190x90x150',  '0-10V',                       1.9);

-- Ecodesign targets for plug fans (measurement category A, static efficiency).
INSERT INTO MinFMEGValues VALUES ('GP', 'Normal', 'EB', '*', '*', 62, 64, 'A', 'static');
INSERT INTO MinFMEGValues VALUES ('GP', 'Atex',   '*',  '*', '*', 58, 62, 'A', 'static');
INSERT INTO MinFMEGValues VALUES ('GP', '*',      '*',  '*', '*', 62, 64, 'A', 'static');

-- The 630 with the IE4 motor type and a frequency converter has its own model code.
INSERT INTO ModelCodeLookup VALUES ('GPEB-1-00-630', 12, 'FreqConv', '*', '*', 'GPEB-1-00-630-11-F');

INSERT INTO MotorAvailability VALUES ('*',   6, -1,  0, 'IE3 AC motor 400V 3~ 50Hz', 0, 'none', 0);
INSERT INTO MotorAvailability VALUES ('101', 6,  0, 12, 'IE4 AC motor 400V 3~ 50Hz', 0, 'none', 0);
INSERT INTO MotorAvailability VALUES ('101', 6, -1, 31, 'EC motor 400V 3~',          0, 'im',   0);
INSERT INTO MotorAvailability VALUES ('*',   6, -1, 31, 'EC motor 400V 3~',          0, 'im',   0);

INSERT INTO MotorDependency VALUES ( 0, -1, 'GP');
INSERT INTO MotorDependency VALUES (12,  0, 'GP');
INSERT INTO MotorDependency VALUES (31, -1, 'GP');

------------------------------------------------------------------ quavevelFans

-- MotorID, MotorTypeID, MotorTypeGroup, MotorCode, MotorCodeFormat (1 = APAL, 5 = EC), Phase,
-- Voltage, MotorSpeedID, Poles, Frequency, Mounting, Power1 kW, Power2, RPM1, RPM2, Amp1, Amp2,
-- StartingTorque, StartingTorque2, MaximumTorque, MaximumTorque2 (x rated torque), ShaftDiameter,
-- ShaftHeight (mm), IECCode, IECCodeFull, MotorShaftLength, FRadial (N), BearingExponent,
-- Weight (kg), Efficiency4_4..1_4 (%), Efficiency2speed4_4..1_4, OrderCode, ManufactureCode,
-- MotorCodeSuffix, MotorPriceCode, MotorText1, MotorText2, Thermistor (0 none), ThermistorPricingCode,
-- TempSensorAvailable (3 = contact and thermistor on request), DirectDriveCode, MaxMotorRPM,
-- CosFii1_100, CosFii2_200, Material, ChangeDate, Memo, FanMotorCodeSuffix, EffClass,
-- LubInterval (h, 0 = greased for life), MotorLength (mm).
INSERT INTO MotorPerformance VALUES (1001, 0, '4P', 'AC4P0015-090-B-1-0-3', 1, 3, 400, 2, 4, 50, 'B3', 1.5, 0, 1440, 0,  3.3, 0, 2.6, 0, 3.1, 0, 24,  90, '90L',  'IEC 90L B3',  50,  900, 3, 17, 85.3, 85.9, 84.8, 79.5, 0, 0, 0, 0, 'M-IE3-4P-1.5',  'MTR 90L-4',   'B3', 'P-0015-4-3', 'IE3 4-pole 1.5 kW', '400V 3~ 50Hz B3', 0, 'PTC', 3, 'D090', 2200, 0.79, 0, 'Aluminium', '2025-01-15', '', 'AC4P0015-090-B-1-0-3', 'IE3', 0, 330);
INSERT INTO MotorPerformance VALUES (1002, 0, '4P', 'AC4P0030-100-B-1-0-3', 1, 3, 400, 2, 4, 50, 'B3', 3.0, 0, 1450, 0,  6.2, 0, 2.6, 0, 3.2, 0, 28, 100, '100L', 'IEC 100L B3', 60, 1300, 3, 28, 87.7, 88.2, 87.5, 83.0, 0, 0, 0, 0, 'M-IE3-4P-3.0',  'MTR 100L-4',  'B3', 'P-0030-4-3', 'IE3 4-pole 3.0 kW', '400V 3~ 50Hz B3', 0, 'PTC', 3, 'D100', 2200, 0.81, 0, 'Aluminium', '2025-01-15', '', 'AC4P0030-100-B-1-0-3', 'IE3', 0, 380);
INSERT INTO MotorPerformance VALUES (1003, 0, '4P', 'AC4P0055-132-B-2-0-3', 1, 3, 400, 2, 4, 50, 'B3', 5.5, 0, 1465, 0, 10.8, 0, 2.4, 0, 3.0, 0, 38, 132, '132S', 'IEC 132S B3', 80, 2300, 3, 48, 89.6, 90.1, 89.6, 86.2, 0, 0, 0, 0, 'M-IE3-4P-5.5',  'MTR 132S-4',  'B3', 'P-0055-4-3', 'IE3 4-pole 5.5 kW', '400V 3~ 50Hz B3', 0, 'PTC', 3, 'D132', 2200, 0.82, 0, 'Cast iron', '2025-01-15', '', 'AC4P0055-132-B-2-0-3', 'IE3', 0, 470);
INSERT INTO MotorPerformance VALUES (1004, 0, '4P', 'AC4P0075-132-B-2-0-3', 1, 3, 400, 2, 4, 50, 'B3', 7.5, 0, 1465, 0, 14.5, 0, 2.5, 0, 3.1, 0, 38, 132, '132M', 'IEC 132M B3', 80, 2400, 3, 59, 90.4, 90.8, 90.2, 87.0, 0, 0, 0, 0, 'M-IE3-4P-7.5',  'MTR 132M-4',  'B3', 'P-0075-4-3', 'IE3 4-pole 7.5 kW', '400V 3~ 50Hz B3', 0, 'PTC', 3, 'D132', 2200, 0.82, 0, 'Cast iron', '2025-01-15', '', 'AC4P0075-132-B-2-0-3', 'IE3', 0, 510);
INSERT INTO MotorPerformance VALUES (2001, 0, '2P', 'AC2P0030-100-B-1-0-3', 1, 3, 400, 1, 2, 50, 'B3', 3.0, 0, 2895, 0,  5.8, 0, 2.7, 0, 3.3, 0, 28, 100, '100L', 'IEC 100L B3', 60,  900, 3, 24, 87.1, 87.6, 86.7, 82.1, 0, 0, 0, 0, 'M-IE3-2P-3.0',  'MTR 100L-2',  'B3', 'P-0030-2-3', 'IE3 2-pole 3.0 kW', '400V 3~ 50Hz B3', 0, 'PTC', 3, 'D100', 3600, 0.86, 0, 'Aluminium', '2025-01-15', '', 'AC2P0030-100-B-1-0-3', 'IE3', 0, 380);
INSERT INTO MotorPerformance VALUES (2002, 0, '2P', 'AC2P0055-132-B-2-0-3', 1, 3, 400, 1, 2, 50, 'B3', 5.5, 0, 2920, 0, 10.1, 0, 2.5, 0, 3.2, 0, 38, 132, '132S', 'IEC 132S B3', 80, 1600, 3, 40, 89.2, 89.6, 88.9, 84.9, 0, 0, 0, 0, 'M-IE3-2P-5.5',  'MTR 132S-2',  'B3', 'P-0055-2-3', 'IE3 2-pole 5.5 kW', '400V 3~ 50Hz B3', 0, 'PTC', 3, 'D132', 3600, 0.88, 0, 'Cast iron', '2025-01-15', '', 'AC2P0055-132-B-2-0-3', 'IE3', 0, 470);
INSERT INTO MotorPerformance VALUES (2003, 0, '2P', 'AC2P0075-132-B-2-0-3', 1, 3, 400, 1, 2, 50, 'B3', 7.5, 0, 2925, 0, 13.6, 0, 2.6, 0, 3.3, 0, 38, 132, '132S', 'IEC 132S B3', 80, 1700, 3, 45, 90.1, 90.4, 89.7, 86.0, 0, 0, 0, 0, 'M-IE3-2P-7.5',  'MTR 132SB-2', 'B3', 'P-0075-2-3', 'IE3 2-pole 7.5 kW', '400V 3~ 50Hz B3', 0, 'PTC', 3, 'D132', 3600, 0.88, 0, 'Cast iron', '2025-01-15', '', 'AC2P0075-132-B-2-0-3', 'IE3', 0, 510);
INSERT INTO MotorPerformance VALUES (1201, 12, '4P', 'AC4P0040-112-B-2-0-4', 1, 3, 400, 2, 4, 50, 'B3', 4.0, 0, 1465, 0,  7.8, 0, 2.5, 0, 3.2, 0, 28, 112, '112M', 'IEC 112M B3', 60, 1800, 3, 36, 91.1, 91.5, 90.9, 88.1, 0, 0, 0, 0, 'M-IE4-4P-4.0',  'MTR 112M-4P', 'B3', 'P-0040-4-4', 'IE4 4-pole 4.0 kW', '400V 3~ 50Hz B3', 0, 'PTC', 3, 'D112', 2200, 0.83, 0, 'Aluminium', '2025-01-15', '', 'AC4P0040-112-B-2-0-4', 'IE4', 0, 420);
INSERT INTO MotorPerformance VALUES (3101, 31, '4PEC', 'EC4P0030-100-B-1-0-5', 5, 3, 400, 2, 4, 50, 'B3', 3.0, 0, 2100, 0,  4.8, 0, 1.5, 0, 1.8, 0, 28, 100, '100', 'IEC 100 EC B3', 60, 1300, 3, 21, 92.0, 92.3, 91.5, 88.0, 0, 0, 0, 0, 'M-EC-3.0-2100', 'ECM 100-30',  'B3', 'P-0030-EC',  'EC motor 3.0 kW', '400V 3~ 50Hz integrated drive', 0, 'PTC', 0, 'D100', 2100, 0.95, 0, 'Aluminium', '2025-01-15', '', 'EC4P0030-100-B-1-0-5', 'IE5', 0, 300);

-- Pole counts offered for a fan speed at 50 Hz (bounds exclusive).
INSERT INTO MotorPoles VALUES ('GP', '*',  50,  200, 1650, 4);
INSERT INTO MotorPoles VALUES ('GP', '*',  50, 1350, 3200, 2);
INSERT INTO MotorPoles VALUES ('GP', 'im', 50,  200, 2300, 4);

-- Same figures on both rows: the part-load limit takes the first GP row, the SFP cut-off the last.
INSERT INTO PartLoadTable VALUES ('GP', 'STD',    0.30, 0.25);
INSERT INTO PartLoadTable VALUES ('GP', 'HPRESS', 0.30, 0.25);

INSERT INTO PlugClassification VALUES ('GPEB-1-00-800-13-0*', '*', 'VDI 6022-1', 'DIN EN 1886');
INSERT INTO PlugClassification VALUES ('GPEB*', '*', 'VDI 6022-1', 'DIN EN 1886');

INSERT INTO PlugFanTempLimits VALUES (-1,  0,  0, 0, 'none', '*', 60, -20, '-20 to +60 °C');
INSERT INTO PlugFanTempLimits VALUES (-1,  0,  0, 0, 'fi',   '*', 40, -20, '-20 to +40 °C (frequency converter)');
INSERT INTO PlugFanTempLimits VALUES (-1, -1,  1, 0, '*',    '*', 40, -20, 'ATEX: -20 to +40 °C');
INSERT INTO PlugFanTempLimits VALUES (-1, -1, -1, 0, '*',    '*', 40, -20, '-20 to +40 °C');

-- Fan walls: Col1..Col5 hold the fans per column; the code is columns x rows.
INSERT INTO PlugFanWallArrangement VALUES (1, 0, 1, 1, 1, 0, 0, 0, 0, '1x1');
INSERT INTO PlugFanWallArrangement VALUES (2, 0, 1, 2, 1, 1, 0, 0, 0, '2x1');
INSERT INTO PlugFanWallArrangement VALUES (3, 0, 1, 2, 2, 0, 0, 0, 0, '1x2');
INSERT INTO PlugFanWallArrangement VALUES (4, 0, 1, 3, 1, 1, 1, 0, 0, '3x1');
INSERT INTO PlugFanWallArrangement VALUES (5, 0, 1, 4, 2, 2, 0, 0, 0, '2x2');
INSERT INTO PlugFanWallArrangement VALUES (6, 0, 1, 4, 1, 1, 1, 1, 0, '4x1');
INSERT INTO PlugFanWallArrangement VALUES (7, 0, 1, 6, 2, 2, 2, 0, 0, '3x2');

-- Mains-power factor f(x) = G x^2 + H x + I (A..F = 0) on top of shaft power / motor efficiency;
-- e.g. GM_GTE042 gives 1.05 at full load and 1.24 at 20 % load.
INSERT INTO PowerFromMainsCoeffsEx VALUES ('No', 'GM_GTE042', 1, 0, 1000, '*', 0, 0, 0, 0, 0, 0, 0.30, -0.60, 1.35);
INSERT INTO PowerFromMainsCoeffsEx VALUES ('No', 'GM_LT042',  1, 0, 1000, '*', 0, 0, 0, 0, 0, 0, 0,    -3.00, 1.50);
INSERT INTO PowerFromMainsCoeffsEx VALUES ('No', 'CALC_NEW',  1, 0, 1000, '*', 0, 0, 0, 0, 0, 0, 0.30, -0.60, 1.35);
INSERT INTO PowerFromMainsCoeffsEx VALUES ('No', 'STD_CALC',  1, 0, 1000, '*', 0, 0, 0, 0, 0, 0, 0.20, -0.45, 1.30);
INSERT INTO PowerFromMainsCoeffsEx VALUES ('No', 'STD_CALC',  0, 0, 1000, '*', 0, 0, 0, 0, 0, 0, 0,     0,    1.00);

INSERT INTO [PlugRALBasedSoundCorrection] VALUES (73630, 1, 0, 4000, 50, 1000, -2.0, -2.0, -1.5, -1.0, -1.0, -0.5, -0.5, 0, 1.5, 1.5, 1.0, 1.0, 0.5, 0.5, 0, 0);
INSERT INTO [PlugRALBasedSoundCorrection] VALUES (73630, 2, 0, 4000, 50, 1000, -2.5, -2.0, -1.5, -1.5, -1.0, -1.0, -0.5, 0, 2.0, 1.5, 1.0, 1.0, 0.5, 0.5, 0, 0);

INSERT INTO SoundBoundryCorrection VALUES (73630, 'IN',  'AHU', 'LOW', 0, 4000, 3.5, 3.5, 2.5, 1.5, 1.0, 0.5, 0, 0);
INSERT INTO SoundBoundryCorrection VALUES (73630, 'IN',  'AHU', 'OPT', 0, 4000, 0.5, 0.5, 0,   0,   0,   0,   0, 0);
INSERT INTO SoundBoundryCorrection VALUES (73630, 'IN',  'AHU', 'UPP', 0, 4000, 1.5, 1.5, 2.0, 2.0, 2.0, 2.5, 2.0, 1.0);
INSERT INTO SoundBoundryCorrection VALUES (73630, 'IN',  'WAL', 'LOW', 0, 4000, 3.0, 3.0, 2.0, 1.0, 1.0, 0.5, 0, 0);
INSERT INTO SoundBoundryCorrection VALUES (73630, 'IN',  'WAL', 'OPT', 0, 4000, 0,   0,   0,   0,   0,   0,   0, 0);
INSERT INTO SoundBoundryCorrection VALUES (73630, 'IN',  'WAL', 'UPP', 0, 4000, 1.0, 1.0, 1.5, 2.0, 2.0, 2.5, 2.0, 1.0);
INSERT INTO SoundBoundryCorrection VALUES (73630, 'OUT', 'AHU', 'LOW', 0, 4000, 3.5, 3.0, 2.5, 1.5, 1.0, 0.5, 0, 0);
INSERT INTO SoundBoundryCorrection VALUES (73630, 'OUT', 'AHU', 'OPT', 0, 4000, 0.5, 0.5, 0,   0,   0,   0,   0, 0);
INSERT INTO SoundBoundryCorrection VALUES (73630, 'OUT', 'AHU', 'UPP', 0, 4000, 1.5, 1.5, 2.0, 2.5, 2.5, 2.5, 2.0, 1.0);
INSERT INTO SoundBoundryCorrection VALUES (73630, 'OUT', 'WAL', 'LOW', 0, 4000, 3.0, 2.5, 2.0, 1.0, 1.0, 0.5, 0, 0);
INSERT INTO SoundBoundryCorrection VALUES (73630, 'OUT', 'WAL', 'OPT', 0, 4000, 0,   0,   0,   0,   0,   0,   0, 0);
INSERT INTO SoundBoundryCorrection VALUES (73630, 'OUT', 'WAL', 'UPP', 0, 4000, 1.0, 1.0, 1.5, 2.5, 2.5, 2.5, 2.0, 1.0);

INSERT INTO SoundBoundryMultipliers VALUES (73630, 0.7, 1.35, 10, 0, 0);

-- Octave spectra (63 Hz .. 8 kHz) relative to the total sound power; inlet (2) and outlet (4)
-- each about 3 dB below the total; the upper band shifts energy to higher octaves.
INSERT INTO SoundCorrectionFactors VALUES (73630, 2,    0, 1500, -12, -10,  -9, -10, -12, -15, -19, -25);
INSERT INTO SoundCorrectionFactors VALUES (73630, 2, 1500, 4000, -14, -11,  -9,  -9, -11, -13, -17, -23);
INSERT INTO SoundCorrectionFactors VALUES (73630, 4,    0, 1500, -13, -11,  -9,  -9, -11, -14, -18, -24);
INSERT INTO SoundCorrectionFactors VALUES (73630, 4, 1500, 4000, -15, -12, -10,  -8, -10, -12, -16, -22);

-- Drive data keyed by the fan code the selection generates (drive kW, input A, fan kW).
INSERT INTO PlugVSDData VALUES ('GPEB-1-00-500-10-0', 3.0,  6.4, 2.7);
INSERT INTO PlugVSDData VALUES ('GPEB-1-00-630-10-0', 3.0,  6.4, 2.7);
INSERT INTO PlugVSDData VALUES ('GPEB-1-00-630-11-F', 4.0,  8.3, 3.6);
INSERT INTO PlugVSDData VALUES ('GPEB-1-00-630-13-0', 5.5, 11.2, 5.0);
INSERT INTO PlugVSDData VALUES ('GPEB-1-00-800-13-0', 7.5, 15.0, 6.8);

INSERT INTO VersionAll VALUES (1, 'DEMO-2025.1');

-- ---------------------------------------------------------------- product list (issue 10)
-- A 7.5 kW EC motor (integral motor control, motor type 31) that also suits the 800 fan, so the
-- product list's integral-motor pass gives every sample fan a combination with peak figures.
INSERT INTO MotorPerformance VALUES (3102, 31, '4PEC', 'EC4P0075-132-B-2-0-5', 5, 3, 400, 2, 4, 50, 'B3', 7.5, 0, 1850, 0, 11.6, 0, 1.5, 0, 1.8, 0, 38, 132, '132', 'IEC 132 EC B3', 80, 2300, 3, 44, 93.0, 93.2, 92.4, 89.0, 0, 0, 0, 0, 'M-EC-7.5-1850', 'ECM 132-75', 'B3', 'P-0075-EC', 'EC motor 7.5 kW', '400V 3~ 50Hz integrated drive', 0, 'PTC', 0, 'D132', 1850, 0.95, 0, 'Aluminium', '2025-01-15', '', 'EC4P0075-132-B-2-0-5', 'IE5', 0, 420);
