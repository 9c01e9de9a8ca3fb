-- BrDR database: the tables that the session start and the system layer read, with the rows a session needs.
-- Run on an empty database (PostgreSQL); flags are 'T'/'F'.

CREATE TABLE abw_sys_database (
    sys_database_id integer PRIMARY KEY,
    major_version_num integer NOT NULL,
    minor_version_num integer NOT NULL,
    patch_num integer NOT NULL,
    build_num integer NOT NULL,
    guid varchar(40),
    read_only_role_name varchar(128),
    read_write_role_name varchar(128),
    encr_read_write_role_password varchar(256),
    database_bridge_exchange_function varchar(20),
    project_explorer_enabled_ind char(1),
    bridge_protection_enabled_ind char(1),
    bridge_exchange_enabled_ind char(1),
    load_rating_tool_enabled_ind char(1),
    pontis_installed_ind char(1)
);
INSERT INTO abw_sys_database VALUES (1, 7, 2, 0, 1, NULL, NULL, NULL, NULL, 'exchange', 'T', 'F', 'F', 'F', 'F');

CREATE TABLE abw_person (
    person_id integer PRIMARY KEY,
    username varchar(64) NOT NULL,
    first_name varchar(64),
    last_name varchar(64)
);
INSERT INTO abw_person VALUES (1, 'brdr', 'BrDR', 'User');

CREATE TABLE abw_access_privilege (
    access_privilege_id integer PRIMARY KEY,
    name varchar(80) NOT NULL
);
INSERT INTO abw_access_privilege VALUES
    (1, 'Bridge'), (2, 'User'), (3, 'Bridge data owner'), (8, 'Library'), (9, 'Bridge recycle'),
    (10, 'Checked out bridge'), (11, 'Checkout authorization'), (15, 'BrM vehicle'), (18, 'Bridge exchange'),
    (19, 'Library defaults'), (20, 'Security administration'), (24, 'Bridge description protection'),
    (25, 'Standard library'), (26, 'General preference template'), (27, 'System update'),
    (30, 'Bridge explorer columns'), (31, 'Rating tool'), (32, 'Rating results'), (33, 'Design review results');

CREATE TABLE abw_group (
    group_id integer PRIMARY KEY,
    name varchar(80) NOT NULL
);
INSERT INTO abw_group VALUES (1, 'Administrators');

CREATE TABLE abw_group_user (
    group_id integer NOT NULL REFERENCES abw_group,
    person_id integer NOT NULL REFERENCES abw_person,
    PRIMARY KEY (group_id, person_id)
);
INSERT INTO abw_group_user VALUES (1, 1);

CREATE TABLE abw_group_access_privilege (
    group_id integer NOT NULL REFERENCES abw_group,
    access_privilege_id integer NOT NULL REFERENCES abw_access_privilege,
    create_ind char(1) NOT NULL,
    read_ind char(1) NOT NULL,
    write_ind char(1) NOT NULL,
    delete_ind char(1) NOT NULL,
    PRIMARY KEY (group_id, access_privilege_id)
);
INSERT INTO abw_group_access_privilege SELECT 1, access_privilege_id, 'T', 'T', 'T', 'T' FROM abw_access_privilege;

CREATE TABLE abw_sys_type_category (
    type_category_id integer PRIMARY KEY,
    type_category_name varchar(80) NOT NULL
);
INSERT INTO abw_sys_type_category VALUES (1, 'Material'), (2, 'Structure');

CREATE TABLE abw_sys_type (
    type_id integer PRIMARY KEY,
    type_category_id integer NOT NULL REFERENCES abw_sys_type_category,
    type_name varchar(80) NOT NULL,
    design_ind char(1) NOT NULL
);
INSERT INTO abw_sys_type VALUES
    (101, 1, 'Concrete', 'T'), (102, 1, 'Steel', 'T'), (103, 1, 'Timber', 'T'),
    (201, 2, 'Culvert', 'T'), (202, 2, 'Girder system', 'F');

CREATE TABLE abw_sys_unit_category (
    unit_category_id integer PRIMARY KEY,
    unit_category_name varchar(80) NOT NULL
);
INSERT INTO abw_sys_unit_category VALUES (1, 'Length'), (2, 'Force'), (3, 'Temperature');

-- A value in a unit times conversion_factor plus conversion_offset is the value in the category's base unit (m, N, deg C).
CREATE TABLE abw_sys_unit (
    unit_id integer PRIMARY KEY,
    unit_category_id integer NOT NULL REFERENCES abw_sys_unit_category,
    unit_name varchar(20) NOT NULL,
    conversion_factor double precision NOT NULL,
    conversion_offset double precision NOT NULL
);
INSERT INTO abw_sys_unit VALUES
    (489, 1, 'ft', 0.3048, 0), (490, 1, 'm', 1, 0), (491, 1, 'in', 0.0254, 0), (492, 1, 'mm', 0.001, 0),
    (501, 2, 'kip', 4448.2216152605, 0), (502, 2, 'kN', 1000, 0),
    (511, 3, 'C', 1, 0), (512, 3, 'F', 0.5555555555555556, -17.777777777777779);

CREATE TABLE abw_unit_tolerance (
    unit_tolerance_id integer PRIMARY KEY,
    unit_id integer NOT NULL REFERENCES abw_sys_unit,
    tolerance double precision,
    min_tolerance double precision,
    max_tolerance double precision
);
-- Tolerances are in the row's own unit.
INSERT INTO abw_unit_tolerance VALUES (1, 491, 0.001, 0.0001, 0.01), (2, 492, 0.01, 0.001, 0.1);

CREATE TABLE abw_sys_data_dictionary (
    table_name varchar(64) NOT NULL,
    attribute_name varchar(64) NOT NULL,
    data_type varchar(20) NOT NULL,
    null_allowed_ind char(1) NOT NULL,
    critical_data_item_bitmask integer,
    stored_unit_id integer,
    si_unit_id integer,
    us_unit_id integer,
    min_real_value double precision,
    max_real_value double precision,
    default_si_value double precision,
    default_us_value double precision,
    si_mask varchar(20),
    us_mask varchar(20),
    default_type integer,
    type_category_id integer,
    stores_gmt_timestamp_ind char(1),
    min_int_value integer,
    max_int_value integer,
    default_int_value integer,
    string_length integer,
    PRIMARY KEY (table_name, attribute_name)
);
INSERT INTO abw_sys_data_dictionary (table_name, attribute_name, data_type, null_allowed_ind, stored_unit_id, si_unit_id, us_unit_id, min_real_value, si_mask, us_mask, min_int_value, string_length) VALUES
    ('abw_sys_database', 'guid', 'String', 'T', NULL, NULL, NULL, NULL, NULL, NULL, NULL, 40),
    ('abw_sys_database', 'database_bridge_exchange_function', 'String', 'T', NULL, NULL, NULL, NULL, NULL, NULL, NULL, 20),
    ('abw_person', 'person_id', 'Int', 'F', NULL, NULL, NULL, NULL, NULL, NULL, 1, NULL),
    ('abw_person', 'username', 'String', 'F', NULL, NULL, NULL, NULL, NULL, NULL, NULL, 64),
    ('abw_unit_tolerance', 'tolerance', 'Double', 'T', NULL, NULL, NULL, 0, '0.0000', '0.00000', NULL, NULL),
    ('abw_unit_tolerance', 'min_tolerance', 'Double', 'T', NULL, NULL, NULL, 0, '0.0000', '0.00000', NULL, NULL),
    ('abw_unit_tolerance', 'max_tolerance', 'Double', 'T', NULL, NULL, NULL, 0, '0.0000', '0.00000', NULL, NULL);
