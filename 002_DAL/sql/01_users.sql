-- 用户：DS_UserInfo（列取自 Model.UserInfo 与 UserInfoManager.field），登录与修改密码
-- 初始管理员 system，密码 system（Authentication.UserLogin 以原样比较密码）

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
