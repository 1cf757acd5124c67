-- 用户：DS_UserInfo（列取自 Model.UserInfo 与 UserInfoManager.field），登录、修改密码与用户管理
-- 初始管理员 system，密码 system（Authentication.UserLogin 以原样比较密码）
-- 查询返回 DS_UserInfoView（02_org.sql）：未删除的用户及其部门名称

CREATE OR REPLACE TABLE DS_UserInfo (
  UserId INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  UserName VARCHAR(50) NOT NULL,
  UserPassWord VARCHAR(100) NOT NULL DEFAULT '',
  RoleName VARCHAR(50) NOT NULL DEFAULT '',
  DepartmentId INT NOT NULL DEFAULT 0,
  PartTimeDepartmentId INT NOT NULL DEFAULT 0,
  MasterJob VARCHAR(50) NOT NULL DEFAULT '',
  SlaveJob VARCHAR(50) NOT NULL DEFAULT '',
  PostLevel VARCHAR(50) NOT NULL DEFAULT '',
  IsDepartmentManager INT NOT NULL DEFAULT 0,
  RealName VARCHAR(50) NOT NULL DEFAULT '',
  Age INT NOT NULL DEFAULT 0,
  Sex VARCHAR(10) NOT NULL DEFAULT '',
  IsAuthorization INT NOT NULL DEFAULT 0,
  AuthorizedPersonId INT NOT NULL DEFAULT 0,
  IsDimission INT NOT NULL DEFAULT 0,
  ItCode VARCHAR(50) NOT NULL DEFAULT '',
  IsDelete INT NOT NULL DEFAULT 0
);

INSERT INTO DS_UserInfo (UserName, UserPassWord, RoleName, RealName, ItCode) VALUES ('system', 'system', '系统管理员', '系统管理员', 'system');

DELIMITER //

-- 登录验证：用户名与密码相符、未删除的用户
CREATE OR REPLACE PROCEDURE Exist_UserInfo(IN UserName VARCHAR(50), IN UserPassWord VARCHAR(100))
BEGIN
  SELECT u.* FROM DS_UserInfo u
  WHERE u.UserName = UserName AND u.UserPassWord = UserPassWord AND u.IsDelete = 0;
END //

-- 修改密码：按用户名设置新密码
CREATE OR REPLACE PROCEDURE Update_UserInfoByUserPassWord(IN UserName VARCHAR(50), IN UserPassWord VARCHAR(100))
BEGIN
  UPDATE DS_UserInfo u SET u.UserPassWord = UserPassWord
  WHERE u.UserName = UserName AND u.IsDelete = 0;
END //

DELIMITER ;

-- 增加用户：列按 Model.UserInfo 的顺序
CREATE OR REPLACE PROCEDURE Insert_UserInfo(IN UserName VARCHAR(50), IN UserPassWord VARCHAR(100), IN RoleName VARCHAR(50),
  IN DepartmentId INT, IN PartTimeDepartmentId INT, IN MasterJob VARCHAR(50), IN SlaveJob VARCHAR(50), IN PostLevel VARCHAR(50),
  IN IsDepartmentManager INT, IN RealName VARCHAR(50), IN Age INT, IN Sex VARCHAR(10), IN IsAuthorization INT,
  IN AuthorizedPersonId INT, IN ItCode VARCHAR(50))
  INSERT INTO DS_UserInfo (UserName, UserPassWord, RoleName, DepartmentId, PartTimeDepartmentId, MasterJob, SlaveJob, PostLevel,
    IsDepartmentManager, RealName, Age, Sex, IsAuthorization, AuthorizedPersonId, ItCode)
  VALUES (UserName, IFNULL(UserPassWord, ''), IFNULL(RoleName, ''), IFNULL(DepartmentId, 0), IFNULL(PartTimeDepartmentId, 0),
    IFNULL(MasterJob, ''), IFNULL(SlaveJob, ''), IFNULL(PostLevel, ''), IFNULL(IsDepartmentManager, 0), IFNULL(RealName, ''),
    IFNULL(Age, 0), IFNULL(Sex, ''), IFNULL(IsAuthorization, 0), IFNULL(AuthorizedPersonId, 0), IFNULL(ItCode, ''));

-- 编辑用户（含密码），最后一个参数为用户编号
CREATE OR REPLACE PROCEDURE Update_UserInfoByUserId(IN UserName VARCHAR(50), IN UserPassWord VARCHAR(100), IN RoleName VARCHAR(50),
  IN DepartmentId INT, IN PartTimeDepartmentId INT, IN MasterJob VARCHAR(50), IN SlaveJob VARCHAR(50), IN PostLevel VARCHAR(50),
  IN IsDepartmentManager INT, IN RealName VARCHAR(50), IN Age INT, IN Sex VARCHAR(10), IN IsAuthorization INT,
  IN AuthorizedPersonId INT, IN ItCode VARCHAR(50), IN UserId INT)
  UPDATE DS_UserInfo u SET u.UserName = UserName, u.UserPassWord = UserPassWord, u.RoleName = RoleName, u.DepartmentId = DepartmentId,
    u.PartTimeDepartmentId = PartTimeDepartmentId, u.MasterJob = MasterJob, u.SlaveJob = SlaveJob, u.PostLevel = PostLevel,
    u.IsDepartmentManager = IsDepartmentManager, u.RealName = RealName, u.Age = Age, u.Sex = Sex, u.IsAuthorization = IsAuthorization,
    u.AuthorizedPersonId = AuthorizedPersonId, u.ItCode = ItCode
  WHERE u.UserId = UserId AND u.IsDelete = 0;

-- 编辑用户（不改密码）
CREATE OR REPLACE PROCEDURE Update_UserInfoByUserIdWithOutUserPassWord(IN UserName VARCHAR(50), IN RoleName VARCHAR(50),
  IN DepartmentId INT, IN PartTimeDepartmentId INT, IN MasterJob VARCHAR(50), IN SlaveJob VARCHAR(50), IN PostLevel VARCHAR(50),
  IN IsDepartmentManager INT, IN RealName VARCHAR(50), IN Age INT, IN Sex VARCHAR(10), IN IsAuthorization INT,
  IN AuthorizedPersonId INT, IN ItCode VARCHAR(50), IN UserId INT)
  UPDATE DS_UserInfo u SET u.UserName = UserName, u.RoleName = RoleName, u.DepartmentId = DepartmentId,
    u.PartTimeDepartmentId = PartTimeDepartmentId, u.MasterJob = MasterJob, u.SlaveJob = SlaveJob, u.PostLevel = PostLevel,
    u.IsDepartmentManager = IsDepartmentManager, u.RealName = RealName, u.Age = Age, u.Sex = Sex, u.IsAuthorization = IsAuthorization,
    u.AuthorizedPersonId = AuthorizedPersonId, u.ItCode = ItCode
  WHERE u.UserId = UserId AND u.IsDelete = 0;

-- 删除用户（标记删除）
CREATE OR REPLACE PROCEDURE Del_UserNameByUserId(IN UserId INT)
  UPDATE DS_UserInfo u SET u.IsDelete = 1 WHERE u.UserId = UserId AND u.IsDelete = 0;

-- 离职与取消离职
CREATE OR REPLACE PROCEDURE Update_UserInfoDimissionByUserId(IN UserId INT)
  UPDATE DS_UserInfo u SET u.IsDimission = 1 WHERE u.UserId = UserId AND u.IsDelete = 0;
CREATE OR REPLACE PROCEDURE Update_UserInfoUnDimissionByUserId(IN UserId INT)
  UPDATE DS_UserInfo u SET u.IsDimission = 0 WHERE u.UserId = UserId AND u.IsDelete = 0;

-- 用户是否存在；密码是否正确（用户名、密码）
CREATE OR REPLACE PROCEDURE Exist_UserInfoByUserName(IN UserName VARCHAR(50))
  SELECT v.* FROM DS_UserInfoView v WHERE v.UserName = UserName;
CREATE OR REPLACE PROCEDURE Select_UserInfoByPassWord(IN UserName VARCHAR(50), IN UserPassWord VARCHAR(100))
  SELECT v.* FROM DS_UserInfoView v WHERE v.UserName = UserName AND v.UserPassWord = UserPassWord;

-- 按 UserInfoManager.field 的各字段查询
CREATE OR REPLACE PROCEDURE Select_UserInfo() SELECT v.* FROM DS_UserInfoView v ORDER BY v.UserId;
CREATE OR REPLACE PROCEDURE Select_UserInfoByUserId(IN UserId INT) SELECT v.* FROM DS_UserInfoView v WHERE v.UserId = UserId;
CREATE OR REPLACE PROCEDURE Select_UserInfoByUserName(IN UserName VARCHAR(50)) SELECT v.* FROM DS_UserInfoView v WHERE v.UserName = UserName;
CREATE OR REPLACE PROCEDURE Select_UserInfoByUserPassWord(IN UserPassWord VARCHAR(100))
  SELECT v.* FROM DS_UserInfoView v WHERE v.UserPassWord = UserPassWord;
CREATE OR REPLACE PROCEDURE Select_UserInfoByDepartmentId(IN DepartmentId INT)
  SELECT v.* FROM DS_UserInfoView v WHERE v.DepartmentId = DepartmentId ORDER BY v.UserId;
CREATE OR REPLACE PROCEDURE Select_UserInfoByPartTimeDepartmentId(IN PartTimeDepartmentId INT)
  SELECT v.* FROM DS_UserInfoView v WHERE v.PartTimeDepartmentId = PartTimeDepartmentId ORDER BY v.UserId;
CREATE OR REPLACE PROCEDURE Select_UserInfoByMasterJob(IN MasterJob VARCHAR(50))
  SELECT v.* FROM DS_UserInfoView v WHERE v.MasterJob = MasterJob ORDER BY v.UserId;
CREATE OR REPLACE PROCEDURE Select_UserInfoBySlaveJob(IN SlaveJob VARCHAR(50))
  SELECT v.* FROM DS_UserInfoView v WHERE v.SlaveJob = SlaveJob ORDER BY v.UserId;
CREATE OR REPLACE PROCEDURE Select_UserInfoByPostLevel(IN PostLevel VARCHAR(50))
  SELECT v.* FROM DS_UserInfoView v WHERE v.PostLevel = PostLevel ORDER BY v.UserId;
CREATE OR REPLACE PROCEDURE Select_UserInfoByRealName(IN RealName VARCHAR(50))
  SELECT v.* FROM DS_UserInfoView v WHERE v.RealName = RealName ORDER BY v.UserId;
CREATE OR REPLACE PROCEDURE Select_UserInfoByAge(IN Age INT) SELECT v.* FROM DS_UserInfoView v WHERE v.Age = Age ORDER BY v.UserId;
CREATE OR REPLACE PROCEDURE Select_UserInfoBySex(IN Sex VARCHAR(10)) SELECT v.* FROM DS_UserInfoView v WHERE v.Sex = Sex ORDER BY v.UserId;
CREATE OR REPLACE PROCEDURE Select_UserInfoByIsAuthorization(IN IsAuthorization INT)
  SELECT v.* FROM DS_UserInfoView v WHERE v.IsAuthorization = IsAuthorization ORDER BY v.UserId;
CREATE OR REPLACE PROCEDURE Select_UserInfoByAuthorizedPersonId(IN AuthorizedPersonId INT)
  SELECT v.* FROM DS_UserInfoView v WHERE v.AuthorizedPersonId = AuthorizedPersonId ORDER BY v.UserId;
CREATE OR REPLACE PROCEDURE Select_UserInfoByIsDimission(IN IsDimission INT)
  SELECT v.* FROM DS_UserInfoView v WHERE v.IsDimission = IsDimission ORDER BY v.UserId;

-- 是否为部门经理：该用户是部门经理时返回该用户（Authentication.IsManager）
CREATE OR REPLACE PROCEDURE Select_UserInfoIsDepartmentManager(IN UserName VARCHAR(50))
  SELECT v.* FROM DS_UserInfoView v WHERE v.UserName = UserName AND v.IsDepartmentManager = 1;

-- 用户所在部门的部门经理
CREATE OR REPLACE PROCEDURE Select_UserInfoIsDepartmentManagerByUserName(IN UserName VARCHAR(50))
  SELECT m.* FROM DS_UserInfoView m JOIN DS_UserInfo u ON u.DepartmentId = m.DepartmentId
  WHERE u.UserName = UserName AND u.IsDelete = 0 AND m.IsDepartmentManager = 1 AND m.IsDimission = 0;

-- 按部门经理的用户名：其部门（主部门或兼职部门）的在职用户；NoManager 不含部门经理
CREATE OR REPLACE PROCEDURE Select_UserInfoByDepartmentName(IN UserName VARCHAR(50))
  SELECT DISTINCT v.* FROM DS_UserInfoView v JOIN DS_UserInfo m ON v.DepartmentId IN (m.DepartmentId, NULLIF(m.PartTimeDepartmentId, 0))
  WHERE m.UserName = UserName AND m.IsDelete = 0 AND m.IsDepartmentManager = 1 AND v.IsDimission = 0 ORDER BY v.UserId;
CREATE OR REPLACE PROCEDURE Select_UserInfoNoManagerByDepartmentName(IN UserName VARCHAR(50))
  SELECT DISTINCT v.* FROM DS_UserInfoView v JOIN DS_UserInfo m ON v.DepartmentId IN (m.DepartmentId, NULLIF(m.PartTimeDepartmentId, 0))
  WHERE m.UserName = UserName AND m.IsDelete = 0 AND m.IsDepartmentManager = 1 AND v.IsDimission = 0
    AND v.IsDepartmentManager = 0 ORDER BY v.UserId;

-- 部门的发起人（在职用户），及其部门经理的审批流程编号（0 为没有）
CREATE OR REPLACE PROCEDURE Select_UserInfoBySponsorWithVerifyCircruitDisplay(IN DepartmentId INT)
  SELECT v.*, IFNULL((SELECT MIN(c.VerifyCircuitId) FROM DS_VerifyCircuit c JOIN DS_UserInfo m ON m.UserName = c.VerifyPeople
      WHERE m.DepartmentId = v.DepartmentId AND m.IsDepartmentManager = 1 AND m.IsDelete = 0), 0) AS VerifyCircuitId
  FROM DS_UserInfoView v WHERE v.DepartmentId = DepartmentId AND v.IsDimission = 0 ORDER BY v.UserId;
