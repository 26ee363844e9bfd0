CREATE TABLE IF NOT EXISTS MFHoldings (
    sGroupId VARCHAR(50),
    sBranch VARCHAR(50),
    sClientID VARCHAR(50),
    sISIN VARCHAR(50),
    sCompanyName VARCHAR(200),
    sSchemename VARCHAR(200),
    nHoldingQuantity DECIMAL(18,4),
    nMarketPrice DECIMAL(18,4),
    nCollateralPrice DECIMAL(18,4),
    nHairCutPercent DECIMAL(18,4),
    nInvestedValue DECIMAL(18,4),
    nMarketValue DECIMAL(18,4),
    nCollateralValue DECIMAL(18,4)
);

CREATE OR REPLACE PROCEDURE stp_MFHoldingsView(GroupId VARCHAR(50), ClientId VARCHAR(50))
    SELECT * FROM MFHoldings WHERE sGroupId = GroupId AND sClientID = ClientId;
