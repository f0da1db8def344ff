-- Tables of lmaudittrailmd (users, rights, configuration, status, audit trail).
-- Creates only what is missing: running it again changes nothing.

CREATE TABLE IF NOT EXISTS audit_trail (
  `audit_trail_id` int(11) NOT NULL AUTO_INCREMENT,
  `activity_time` datetime NOT NULL,
  `ip_address` varchar(20) DEFAULT NULL,
  `user_id` int(11) NOT NULL,
  `activity_id` int(11) NOT NULL,
  `old_value` varchar(255) DEFAULT NULL,
  `new_value` varchar(255) DEFAULT NULL,
  `remark` varchar(255) DEFAULT NULL,
  `batch_name` varchar(20) DEFAULT NULL,
  PRIMARY KEY (`audit_trail_id`)
) ENGINE=InnoDB DEFAULT CHARSET=latin1;

CREATE TABLE IF NOT EXISTS users (
  sid INT NOT NULL AUTO_INCREMENT,
  login_id VARCHAR(50) NOT NULL,
  password VARCHAR(64) NOT NULL,
  is_active TINYINT(1) NOT NULL,
  user_name VARCHAR(100) NULL,
  email VARCHAR(100) NULL,
  department VARCHAR(100) NULL,
  designation VARCHAR(100) NULL,
  modified_date DATETIME NOT NULL,
  PRIMARY KEY (sid),
  UNIQUE KEY uk_users_login_id (login_id)
) ENGINE=InnoDB;

CREATE TABLE IF NOT EXISTS roles (
  sid INT NOT NULL AUTO_INCREMENT,
  role_name VARCHAR(50) NOT NULL,
  PRIMARY KEY (sid),
  UNIQUE KEY uk_roles_role_name (role_name)
) ENGINE=InnoDB;

CREATE TABLE IF NOT EXISTS user_roles (
  user_sid INT NOT NULL,
  role_sid INT NOT NULL,
  PRIMARY KEY (user_sid, role_sid)
) ENGINE=InnoDB;

CREATE TABLE IF NOT EXISTS password_history (
  id INT NOT NULL AUTO_INCREMENT,
  user_id INT NOT NULL,
  old_password VARCHAR(64) NOT NULL,
  modified_date DATETIME NOT NULL,
  PRIMARY KEY (id)
) ENGINE=InnoDB;

CREATE TABLE IF NOT EXISTS role_activity (
  role_sid INT NOT NULL,
  activity_id INT NOT NULL,
  is_active TINYINT(1) NOT NULL,
  PRIMARY KEY (role_sid, activity_id)
) ENGINE=InnoDB;

CREATE TABLE IF NOT EXISTS configuration (
  id INT NOT NULL,
  password_expiry_days INT NOT NULL,
  complex_password_enable TINYINT(1) NOT NULL,
  max_pwd_fail_count INT NOT NULL,
  max_last_repeat_pwd_count INT NOT NULL,
  auto_logout_time_interval INT NOT NULL,
  PRIMARY KEY (id)
) ENGINE=InnoDB;

CREATE TABLE IF NOT EXISTS current_status (
  id INT NOT NULL,
  login_id VARCHAR(50) NULL,
  last_activity_time DATETIME NOT NULL,
  PRIMARY KEY (id)
) ENGINE=InnoDB;
