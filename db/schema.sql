CREATE TABLE dbo.VehType (
    VehID int PRIMARY KEY,
    UnitNumber int
)
GO
CREATE TABLE dbo.Vehicles (
    VehID int PRIMARY KEY,
    Mileage float,
    FuelLevel decimal(10,2),
    BattLevel decimal(10,2),
    Temp1 decimal(10,2),
    Temp2 decimal(10,2)
)
GO
CREATE TABLE dbo.VehicleUpdates (
    VehID int,
    PCTime datetime,
    Latitude float,
    Longitude float,
    Mileage float
)
GO
CREATE PROCEDURE dbo.sp_UpdateFuelLevel @nVehId int, @nFuelLevel decimal(10,2) AS
UPDATE dbo.Vehicles SET FuelLevel = @nFuelLevel
WHERE VehID = (SELECT VehID FROM dbo.VehType WHERE UnitNumber = @nVehId)
GO
CREATE PROCEDURE dbo.sp_UpdateBattLevel @nVehId int, @nBattLevel decimal(10,2) AS
UPDATE dbo.Vehicles SET BattLevel = @nBattLevel
WHERE VehID = (SELECT VehID FROM dbo.VehType WHERE UnitNumber = @nVehId)
GO
CREATE PROCEDURE dbo.sp_UpdateTemp @nVehId int, @nTemp1 decimal(10,2), @nTemp2 decimal(10,2) AS
UPDATE dbo.Vehicles SET Temp1 = @nTemp1, Temp2 = @nTemp2
WHERE VehID = (SELECT VehID FROM dbo.VehType WHERE UnitNumber = @nVehId)
GO
