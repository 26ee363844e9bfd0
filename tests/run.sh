#!/bin/bash
# Serves the web app through start.sh and checks FrontEnd/MFHolding.aspx against the local MariaDB.
cd "$(dirname "$0")/.." || exit 1
mysql -e "DROP DATABASE IF EXISTS mfholding_test; CREATE DATABASE mfholding_test;
    CREATE OR REPLACE USER 'mfholding_test'@'%' IDENTIFIED BY 'test;pwd';
    GRANT ALL ON mfholding_test.* TO 'mfholding_test'@'%';" || exit 1
mysql mfholding_test < src/dorbenex_rss/Database/MFHoldings.sql || exit 1
mysql mfholding_test -e "INSERT INTO MFHoldings VALUES
    ('G1', 'BR1', 'C1', 'INF001', 'Fund House', 'Growth Fund', 10, 12.5, 11, 20, 100, 125, 88),
    ('G1', 'BR1', 'C1', 'INF002', 'Fund House', 'Debt Fund', 5, 20, 19, 10, 90, 100, 90),
    ('G2', 'BR2', 'C1', 'INF003', 'Other House', 'Index Fund', 1, 1, 1, 1, 1, 1, 1);" || exit 1
rm -rf src/dorbenex_rss/FTIWebApp/Logs
setsid bash start.sh &
trap "kill -- -$!" EXIT
url="http://127.0.0.1:8080/FrontEnd/MFHolding.aspx?DBIP=127.0.0.1&DBName=mfholding_test&DBUID=mfholding_test&GroupId=G1"
for i in $(seq 120); do
    curl -sf -o /dev/null "$url&DBPWD=test%3Bpwd&ClientId=C2" && break
    [ "$i" = 120 ] && { echo "the page never answered"; exit 1; }
    sleep 1
done
passed=0; failed=0
check()
{
    body=$(curl -s "$url&$1"; echo .)
    if [ "${body%.}" = "$2" ]; then passed=$((passed + 1)); else failed=$((failed + 1)); echo "FAIL $1: ${body%.}"; fi
}
row1="BR1~C1~INF001~Fund House~Growth Fund~10.0000~12.5000~11.0000~20.0000~100.0000~125.0000~88.0000~"
row2="BR1~C1~INF002~Fund House~Debt Fund~5.0000~20.0000~19.0000~10.0000~90.0000~100.0000~90.0000~"
check "DBPWD=test%3Bpwd&ClientId=C1" "$row1"$'\r\n'"$row2"
check "DBPWD=test%3Bpwd&ClientId=C1&colsep=%7C&rowsep=%23" "${row1//\~/|}#${row2//\~/|}"
check "DBPWD=test%3Bpwd&ClientId=C1&colsep=%09&rowsep=%0A" "${row1//\~/$'\t'}"$'\n'"${row2//\~/$'\t'}"
check "DBPWD=test%3Bpwd&ClientId=C2" ""
check "DBPWD=wrong&ClientId=C1" ""
if [ "$(curl -s -o /dev/null -w '%{content_type}' "$url&DBPWD=test%3Bpwd&ClientId=C1")" = text/plain ]; then
    passed=$((passed + 1))
else
    failed=$((failed + 1)); echo "FAIL the rows are not served as text/plain"
fi
seq 40 | xargs -P 40 -I{} curl -s -o /dev/null "$url&DBPWD=wrong&ClientId=C1"
if [ "$(grep -c "MFHolding.aspx Page_Load" "src/dorbenex_rss/FTIWebApp/Logs/FE_$(date +%Y%m%d).log")" = 41 ]; then
    passed=$((passed + 1))
else
    failed=$((failed + 1)); echo "FAIL the log does not hold a line for each wrong password"
fi
echo "$passed passed, $failed failed"
[ "$failed" = 0 ]
