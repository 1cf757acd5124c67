-- 周期：季度、月、周，与战略年度
-- 日期按天比较（DATE()）：某天在周期内指 开始日 <= 该天 <= 结束日；上一周期是在本周期开始之前结束的最近一个

CREATE OR REPLACE TABLE DS_QuarterDate (
  Quarter_Id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  QuarterYear VARCHAR(10) NOT NULL,
  QuarterName VARCHAR(50) NOT NULL,
  QuarterStartDay DATETIME NOT NULL,
  QuarterEndDay DATETIME NOT NULL,
  IsDelete INT NOT NULL DEFAULT 0
);

CREATE OR REPLACE TABLE DS_MonthDate (
  Month_Id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  MonthName VARCHAR(50) NOT NULL,
  QuarterName VARCHAR(50) NOT NULL DEFAULT '',
  MonthYear VARCHAR(10) NOT NULL,
  MonthStartDay DATETIME NOT NULL,
  MonthEndDay DATETIME NOT NULL,
  IsDelete INT NOT NULL DEFAULT 0
);

CREATE OR REPLACE TABLE DS_WeekDate (
  Week_Id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  WeekName VARCHAR(50) NOT NULL,
  QuarterName VARCHAR(50) NOT NULL DEFAULT '',
  MonthName VARCHAR(50) NOT NULL DEFAULT '',
  WeekYear VARCHAR(10) NOT NULL,
  WeekStartDay DATETIME NOT NULL,
  WeekEndDay DATETIME NOT NULL,
  IsDelete INT NOT NULL DEFAULT 0
);

-- 季度：增加、编辑、删除，列按 QuarterDateManager.field 的顺序
CREATE OR REPLACE PROCEDURE Insert_QuarterDate(IN QuarterName VARCHAR(50), IN QuarterYear VARCHAR(10), IN QuarterStartDay DATETIME,
  IN QuarterEndDay DATETIME)
  INSERT INTO DS_QuarterDate (QuarterName, QuarterYear, QuarterStartDay, QuarterEndDay)
  VALUES (QuarterName, QuarterYear, QuarterStartDay, QuarterEndDay);
CREATE OR REPLACE PROCEDURE Update_QuarterDateByQuarter_Id(IN QuarterName VARCHAR(50), IN QuarterYear VARCHAR(10),
  IN QuarterStartDay DATETIME, IN QuarterEndDay DATETIME, IN Quarter_Id INT)
  UPDATE DS_QuarterDate q SET q.QuarterName = QuarterName, q.QuarterYear = QuarterYear, q.QuarterStartDay = QuarterStartDay,
    q.QuarterEndDay = QuarterEndDay WHERE q.Quarter_Id = Quarter_Id AND q.IsDelete = 0;
CREATE OR REPLACE PROCEDURE Del_QuarterDateByQuarter_Id(IN Quarter_Id INT)
  UPDATE DS_QuarterDate q SET q.IsDelete = 1 WHERE q.Quarter_Id = Quarter_Id AND q.IsDelete = 0;

-- 季度查询
CREATE OR REPLACE PROCEDURE Select_QuarterDate()
  SELECT q.* FROM DS_QuarterDate q WHERE q.IsDelete = 0 ORDER BY q.QuarterStartDay;
CREATE OR REPLACE PROCEDURE Select_QuarterDateByQuarter_Id(IN Quarter_Id INT)
  SELECT q.* FROM DS_QuarterDate q WHERE q.Quarter_Id = Quarter_Id AND q.IsDelete = 0;
CREATE OR REPLACE PROCEDURE Select_QuarterDateByQuarterName(IN QuarterName VARCHAR(50))
  SELECT q.* FROM DS_QuarterDate q WHERE q.QuarterName = QuarterName AND q.IsDelete = 0 ORDER BY q.QuarterStartDay;
CREATE OR REPLACE PROCEDURE Select_QuarterDateByQuarterYear(IN QuarterYear VARCHAR(10))
  SELECT q.* FROM DS_QuarterDate q WHERE q.QuarterYear = QuarterYear AND q.IsDelete = 0 ORDER BY q.QuarterStartDay;
CREATE OR REPLACE PROCEDURE Select_QuarterDateByQuarterStartDay(IN QuarterStartDay DATETIME)
  SELECT q.* FROM DS_QuarterDate q WHERE DATE(q.QuarterStartDay) = DATE(QuarterStartDay) AND q.IsDelete = 0;

-- 当前季度（今天所在的季度）
CREATE OR REPLACE PROCEDURE Select_QuarterDateByQuarterStartDayAndQuarterEndDay()
  SELECT q.* FROM DS_QuarterDate q
  WHERE DATE(q.QuarterStartDay) <= CURDATE() AND CURDATE() <= DATE(q.QuarterEndDay) AND q.IsDelete = 0;

-- 上一季度
CREATE OR REPLACE PROCEDURE Select_PreQuarterDate(IN Quarter_Id INT)
  SELECT p.* FROM DS_QuarterDate p JOIN DS_QuarterDate q ON q.Quarter_Id = Quarter_Id
  WHERE p.IsDelete = 0 AND DATE(p.QuarterEndDay) < DATE(q.QuarterStartDay) ORDER BY p.QuarterEndDay DESC LIMIT 1;

-- 开始与结束两天都在所给年份的所给季度之内（Authentication.IsExistSystemCycle；名称取其前 64 个字符）
CREATE OR REPLACE PROCEDURE Select_QuarterDateByQuarterYearAndQuarterNameAndQuarterStartDayA(
  IN QuarterYear VARCHAR(10), IN QuarterName VARCHAR(50), IN QuarterStartDay DATETIME, IN QuarterEndDay DATETIME)
  SELECT q.* FROM DS_QuarterDate q
  WHERE q.QuarterYear = QuarterYear AND q.QuarterName = QuarterName AND q.IsDelete = 0
    AND DATE(q.QuarterStartDay) <= DATE(QuarterStartDay) AND DATE(QuarterEndDay) <= DATE(q.QuarterEndDay)
    AND DATE(QuarterStartDay) <= DATE(QuarterEndDay);

-- 月：增加、编辑、删除，列按 MonthDateManager.field 的顺序
CREATE OR REPLACE PROCEDURE Insert_MonthDate(IN MonthName VARCHAR(50), IN QuarterName VARCHAR(50), IN MonthYear VARCHAR(10),
  IN MonthStartDay DATETIME, IN MonthEndDay DATETIME)
  INSERT INTO DS_MonthDate (MonthName, QuarterName, MonthYear, MonthStartDay, MonthEndDay)
  VALUES (MonthName, IFNULL(QuarterName, ''), MonthYear, MonthStartDay, MonthEndDay);
CREATE OR REPLACE PROCEDURE Update_MonthDateByMonth_Id(IN MonthName VARCHAR(50), IN QuarterName VARCHAR(50), IN MonthYear VARCHAR(10),
  IN MonthStartDay DATETIME, IN MonthEndDay DATETIME, IN Month_Id INT)
  UPDATE DS_MonthDate m SET m.MonthName = MonthName, m.QuarterName = IFNULL(QuarterName, ''), m.MonthYear = MonthYear,
    m.MonthStartDay = MonthStartDay, m.MonthEndDay = MonthEndDay WHERE m.Month_Id = Month_Id AND m.IsDelete = 0;
CREATE OR REPLACE PROCEDURE Del_MonthDateByMonth_Id(IN Month_Id INT)
  UPDATE DS_MonthDate m SET m.IsDelete = 1 WHERE m.Month_Id = Month_Id AND m.IsDelete = 0;

-- 月查询
CREATE OR REPLACE PROCEDURE Select_MonthDate() SELECT m.* FROM DS_MonthDate m WHERE m.IsDelete = 0 ORDER BY m.MonthStartDay;
CREATE OR REPLACE PROCEDURE Select_MonthDateMonth_Id(IN Month_Id INT)
  SELECT m.* FROM DS_MonthDate m WHERE m.Month_Id = Month_Id AND m.IsDelete = 0;
CREATE OR REPLACE PROCEDURE Select_MonthDateByMonth_Id(IN Month_Id INT)
  SELECT m.* FROM DS_MonthDate m WHERE m.Month_Id = Month_Id AND m.IsDelete = 0;
CREATE OR REPLACE PROCEDURE Select_MonthDateByMonthName(IN MonthName VARCHAR(50))
  SELECT m.* FROM DS_MonthDate m WHERE m.MonthName = MonthName AND m.IsDelete = 0 ORDER BY m.MonthStartDay;
CREATE OR REPLACE PROCEDURE Select_MonthDateByQuarterName(IN QuarterName VARCHAR(50))
  SELECT m.* FROM DS_MonthDate m WHERE m.QuarterName = QuarterName AND m.IsDelete = 0 ORDER BY m.MonthStartDay;
CREATE OR REPLACE PROCEDURE Select_MonthDateByMonthYear(IN MonthYear VARCHAR(10))
  SELECT m.* FROM DS_MonthDate m WHERE m.MonthYear = MonthYear AND m.IsDelete = 0 ORDER BY m.MonthStartDay;
CREATE OR REPLACE PROCEDURE Select_MonthDateByMonthYearAndQuarterName(IN MonthYear VARCHAR(10), IN QuarterName VARCHAR(50))
  SELECT m.* FROM DS_MonthDate m WHERE m.MonthYear = MonthYear AND m.QuarterName = QuarterName AND m.IsDelete = 0
  ORDER BY m.MonthStartDay;

-- 当前月（今天所在的月）
CREATE OR REPLACE PROCEDURE Select_MonthDateByMonthStartDayAndMonthEndDay()
  SELECT m.* FROM DS_MonthDate m
  WHERE DATE(m.MonthStartDay) <= CURDATE() AND CURDATE() <= DATE(m.MonthEndDay) AND m.IsDelete = 0;

-- 两个日期之间的月
CREATE OR REPLACE PROCEDURE Select_MonthDateByStartDateEndDate(IN StartDate DATETIME, IN EndDate DATETIME)
  SELECT m.* FROM DS_MonthDate m
  WHERE DATE(StartDate) <= DATE(m.MonthStartDay) AND DATE(m.MonthEndDay) <= DATE(EndDate) AND m.IsDelete = 0
  ORDER BY m.MonthStartDay;

-- 上一月；某天能否写月总结（该天在某个月之内）
CREATE OR REPLACE PROCEDURE Select_PreMonthDate(IN Month_Id INT)
  SELECT p.* FROM DS_MonthDate p JOIN DS_MonthDate m ON m.Month_Id = Month_Id
  WHERE p.IsDelete = 0 AND DATE(p.MonthEndDay) < DATE(m.MonthStartDay) ORDER BY p.MonthEndDay DESC LIMIT 1;
CREATE OR REPLACE PROCEDURE Select_IsEditMonthSummaryByDate(IN SummaryDate DATETIME)
  SELECT m.* FROM DS_MonthDate m
  WHERE DATE(m.MonthStartDay) <= DATE(SummaryDate) AND DATE(SummaryDate) <= DATE(m.MonthEndDay) AND m.IsDelete = 0;

-- 周：增加、编辑、删除，列按 WeekDateManager.field 的顺序
CREATE OR REPLACE PROCEDURE Insert_WeekDate(IN WeekName VARCHAR(50), IN QuarterName VARCHAR(50), IN MonthName VARCHAR(50),
  IN WeekYear VARCHAR(10), IN WeekStartDay DATETIME, IN WeekEndDay DATETIME)
  INSERT INTO DS_WeekDate (WeekName, QuarterName, MonthName, WeekYear, WeekStartDay, WeekEndDay)
  VALUES (WeekName, IFNULL(QuarterName, ''), IFNULL(MonthName, ''), WeekYear, WeekStartDay, WeekEndDay);
CREATE OR REPLACE PROCEDURE Update_WeekDateByWeek_Id(IN WeekName VARCHAR(50), IN QuarterName VARCHAR(50), IN MonthName VARCHAR(50),
  IN WeekYear VARCHAR(10), IN WeekStartDay DATETIME, IN WeekEndDay DATETIME, IN Week_Id INT)
  UPDATE DS_WeekDate w SET w.WeekName = WeekName, w.QuarterName = IFNULL(QuarterName, ''), w.MonthName = IFNULL(MonthName, ''),
    w.WeekYear = WeekYear, w.WeekStartDay = WeekStartDay, w.WeekEndDay = WeekEndDay WHERE w.Week_Id = Week_Id AND w.IsDelete = 0;
CREATE OR REPLACE PROCEDURE Del_WeekDateByWeek_Id(IN Week_Id INT)
  UPDATE DS_WeekDate w SET w.IsDelete = 1 WHERE w.Week_Id = Week_Id AND w.IsDelete = 0;

-- 周查询
CREATE OR REPLACE PROCEDURE Select_WeekDate() SELECT w.* FROM DS_WeekDate w WHERE w.IsDelete = 0 ORDER BY w.WeekStartDay;
CREATE OR REPLACE PROCEDURE Select_WeekDateByWeek_Id(IN Week_Id INT)
  SELECT w.* FROM DS_WeekDate w WHERE w.Week_Id = Week_Id AND w.IsDelete = 0;
CREATE OR REPLACE PROCEDURE Select_WeekDateByWeekName(IN WeekName VARCHAR(50))
  SELECT w.* FROM DS_WeekDate w WHERE w.WeekName = WeekName AND w.IsDelete = 0 ORDER BY w.WeekStartDay;
CREATE OR REPLACE PROCEDURE Select_WeekDateByQuarterName(IN QuarterName VARCHAR(50))
  SELECT w.* FROM DS_WeekDate w WHERE w.QuarterName = QuarterName AND w.IsDelete = 0 ORDER BY w.WeekStartDay;
CREATE OR REPLACE PROCEDURE Select_WeekDateByMonthName(IN MonthName VARCHAR(50))
  SELECT w.* FROM DS_WeekDate w WHERE w.MonthName = MonthName AND w.IsDelete = 0 ORDER BY w.WeekStartDay;
CREATE OR REPLACE PROCEDURE Select_WeekDateByWeekYear(IN WeekYear VARCHAR(10))
  SELECT w.* FROM DS_WeekDate w WHERE w.WeekYear = WeekYear AND w.IsDelete = 0 ORDER BY w.WeekStartDay;
CREATE OR REPLACE PROCEDURE Select_WeekDateByWeekYearAndQuarterNameAndMonthName(IN WeekYear VARCHAR(10), IN QuarterName VARCHAR(50),
  IN MonthName VARCHAR(50))
  SELECT w.* FROM DS_WeekDate w
  WHERE w.WeekYear = WeekYear AND w.QuarterName = QuarterName AND w.MonthName = MonthName AND w.IsDelete = 0 ORDER BY w.WeekStartDay;

-- 当前周（今天所在的周）；两个日期之间的周
CREATE OR REPLACE PROCEDURE Select_WeekDateByWeekStartDayAndWeekEndDay()
  SELECT w.* FROM DS_WeekDate w
  WHERE DATE(w.WeekStartDay) <= CURDATE() AND CURDATE() <= DATE(w.WeekEndDay) AND w.IsDelete = 0;
CREATE OR REPLACE PROCEDURE Select_WeekDateByStartDateEndDate(IN StartDate DATETIME, IN EndDate DATETIME)
  SELECT w.* FROM DS_WeekDate w
  WHERE DATE(StartDate) <= DATE(w.WeekStartDay) AND DATE(w.WeekEndDay) <= DATE(EndDate) AND w.IsDelete = 0
  ORDER BY w.WeekStartDay;

-- 上一周；某天能否写周总结（该天在某个周之内）
CREATE OR REPLACE PROCEDURE Select_PreWeekDate(IN Week_Id INT)
  SELECT p.* FROM DS_WeekDate p JOIN DS_WeekDate w ON w.Week_Id = Week_Id
  WHERE p.IsDelete = 0 AND DATE(p.WeekEndDay) < DATE(w.WeekStartDay) ORDER BY p.WeekEndDay DESC LIMIT 1;
CREATE OR REPLACE PROCEDURE Select_IsEditWeekSummaryByDate(IN SummaryDate DATETIME)
  SELECT w.* FROM DS_WeekDate w
  WHERE DATE(w.WeekStartDay) <= DATE(SummaryDate) AND DATE(SummaryDate) <= DATE(w.WeekEndDay) AND w.IsDelete = 0;

-- 战略年度：季度周期所覆盖的各年份及其起止日
CREATE OR REPLACE PROCEDURE SELECT_StrategicDate()
  SELECT q.QuarterYear, MIN(q.QuarterStartDay) AS StartDay, MAX(q.QuarterEndDay) AS EndDay
  FROM DS_QuarterDate q WHERE q.IsDelete = 0 GROUP BY q.QuarterYear ORDER BY q.QuarterYear;
