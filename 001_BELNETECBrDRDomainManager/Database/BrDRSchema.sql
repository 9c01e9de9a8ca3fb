-- BrDR database, run after BrDRTables.gen.sql on PostgreSQL: the views the managers read, and the rows a session needs.
-- Flags are 'T'/'F'.

-- Bridges of the explicit bridge groups.
CREATE TABLE abw_bridge_group_item (
    bridge_group_item_id integer PRIMARY KEY,
    group_id integer NOT NULL,
    bridge_id integer NOT NULL
);

CREATE VIEW abw_v_sql_bridge_group AS
    SELECT bridge_id, name, agency_code, struct_num, deleted_ind FROM abw_bridge;
CREATE VIEW abw_v_bridge_group AS
    SELECT i.bridge_group_item_id, i.group_id, b.bridge_id, b.name, b.agency_code, b.deleted_ind
    FROM abw_bridge_group_item i JOIN abw_bridge b ON b.bridge_id = i.bridge_id;
-- Check-outs of bridges (even ids) and of structure definitions (odd ids), with the user of the check-out event.
CREATE VIEW abw_v_bridge_checkout_status AS
    SELECT c.bridge_check_out_id * 2 AS check_out_id, c.bridge_id, CAST(NULL AS integer) AS struct_def_id, e.entered_by AS person_id
    FROM abw_checked_out_bridge c LEFT JOIN abw_event e ON e.event_id = c.check_out_event_id
    UNION ALL
    SELECT c.struct_def_check_out_id * 2 + 1, c.bridge_id, c.struct_def_id, e.entered_by
    FROM abw_checked_out_struct_def c LEFT JOIN abw_event e ON e.event_id = c.check_out_event_id;
-- Analysis events that hold results of a bridge.
CREATE VIEW abw_v_bridge_analysis_events AS
    SELECT DISTINCT e.event_id, r.bridge_id, e.analysis_event_type
    FROM abw_event e JOIN (SELECT event_id, bridge_id FROM abw_spng_mbr_alt_events
                           UNION SELECT event_id, bridge_id FROM abw_deck_panel_analysis_events) r ON r.event_id = e.event_id;
CREATE VIEW abw_v_cur_deck_hierarchy AS
    SELECT deck_panel_id, bridge_id, struct_def_id FROM abw_deck_panel;
CREATE VIEW abw_v_exist_deck_hierarchy AS
    SELECT deck_panel_id, bridge_id, struct_def_id FROM abw_deck_panel;
CREATE VIEW abw_v_exist_culv_seg_hierarchy AS
    SELECT culvert_def_segment_id, bridge_id, struct_def_id, culvert_def_id FROM abw_culvert_def_segment;
CREATE VIEW abw_v_exist_mbr_alt_hierarchy AS
    SELECT super_struct_spng_mbr_alt_id, bridge_id, struct_def_id, super_struct_mbr_id FROM abw_super_struct_spanning_member_alt;
CREATE VIEW abw_v_mbr_alt_hierarchy AS
    SELECT super_struct_spng_mbr_alt_id, bridge_id, struct_def_id, super_struct_mbr_id FROM abw_super_struct_spanning_member_alt;
CREATE VIEW abw_v_users_group AS
    SELECT g.group_item_user_id, g.group_id, p.person_id, p.username FROM abw_group_user g JOIN abw_person p ON p.person_id = g.item_id;
CREATE VIEW abw_v_member_rating_results AS
    SELECT m.member_rating_results_id, s.bridge_id AS pontis_bridge_id
    FROM abw_member_rating_results m JOIN abw_spng_mbr_alt_events s ON s.spng_mbr_alt_event_id = m.spng_mbr_alt_event_id;
-- Shapes of each kind (PsShapeType, PrChoiceListManager: 1 box/angle, 2 I/channel, 3 tee/I, 4 U/structural tee).
CREATE VIEW abw_v_lib_ps_box_beam AS SELECT ps_shape_id, name, year FROM abw_lib_ps_shape WHERE lib_ps_shape_type = 1;
CREATE VIEW abw_v_lib_ps_ibeam AS SELECT ps_shape_id, name, year FROM abw_lib_ps_shape WHERE lib_ps_shape_type = 2;
CREATE VIEW abw_v_lib_ps_tee_beam AS SELECT ps_shape_id, name, year FROM abw_lib_ps_shape WHERE lib_ps_shape_type = 3;
CREATE VIEW abw_v_lib_ps_ubeam AS SELECT ps_shape_id, name, year FROM abw_lib_ps_shape WHERE lib_ps_shape_type = 4;
CREATE VIEW abw_v_lib_stl_angle AS SELECT stl_shape_id, name, year FROM abw_lib_stl_shape WHERE lib_stl_shape_type = 1;
CREATE VIEW abw_v_lib_stl_channel AS SELECT stl_shape_id, name, year FROM abw_lib_stl_shape WHERE lib_stl_shape_type = 2;
CREATE VIEW abw_v_lib_stl_ishape AS SELECT stl_shape_id, name, year FROM abw_lib_stl_shape WHERE lib_stl_shape_type = 3;
CREATE VIEW abw_v_lib_stl_struct_tee AS SELECT stl_shape_id, name, year FROM abw_lib_stl_shape WHERE lib_stl_shape_type = 4;
-- Rectangular timber beams and sawn timber (type 1 of their tables).
CREATE VIEW abw_v_lib_tmbr_rect_beam_shape AS SELECT timber_beam_shape_id, name FROM abw_lib_timber_beam_shape WHERE lib_timber_beam_shape_type = 1;
CREATE VIEW abw_v_lib_matl_timber_sawn AS SELECT timber_matl_id, name FROM abw_lib_matl_timber WHERE lib_matl_timber_type = 1;

INSERT INTO abw_sys_database (sys_database_id, major_version_num, minor_version_num, patch_num, build_num, database_bridge_exchange_function,
    project_explorer_enabled_ind, bridge_protection_enabled_ind, bridge_exchange_enabled_ind, load_rating_tool_enabled_ind, pontis_installed_ind)
    VALUES (1, 7, 2, 0, 1, 'exchange', 'T', 'F', 'F', 'F', 'F');

-- Bridges are checked out to a user to be edited.
INSERT INTO abw_lib_default (lib_default_id, default_agency_name, check_out_enabled_ind) VALUES (1, 'Agency', 'T');

-- The user brdr may do everything; guest may only read.
INSERT INTO abw_person (person_id, username, first_name, last_name) VALUES (1, 'brdr', 'BrDR', 'User'), (2, 'guest', 'Guest', 'User');
INSERT INTO abw_access_privilege (access_privilege_id, name) VALUES
    (1, 'Bridge'), (2, 'User'), (3, 'Bridge data owner'), (8, 'Library'), (9, 'Bridge recycle'),
    (10, 'Checked out bridge'), (11, 'Checkout authorization'), (15, 'BrM vehicle'), (18, 'Bridge exchange'),
    (19, 'Library defaults'), (20, 'Security administration'), (24, 'Bridge description protection'),
    (25, 'Standard library'), (26, 'General preference template'), (27, 'System update'),
    (30, 'Bridge explorer columns'), (31, 'Rating tool'), (32, 'Rating results'), (33, 'Design review results');
INSERT INTO abw_group (group_id, name) VALUES (1, 'Administrators'), (2, 'Readers');
INSERT INTO abw_group_user (group_item_user_id, group_id, item_id) VALUES (1, 1, 1), (2, 2, 2);
INSERT INTO abw_group_access_privilege (group_access_privilege_id, group_id, access_privilege_id, create_ind, read_ind, write_ind, delete_ind)
    SELECT access_privilege_id, 1, access_privilege_id, 'T', 'T', 'T', 'T' FROM abw_access_privilege
    UNION ALL SELECT 100 + access_privilege_id, 2, access_privilege_id, 'F', 'T', 'F', 'F' FROM abw_access_privilege;

INSERT INTO abw_sys_type_category (type_category_id, type_category_name) VALUES (1, 'Material'), (2, 'Structure');
INSERT INTO abw_sys_type (type_id, type_category_id, type_name, design_ind) VALUES
    (101, 1, 'Concrete', 'T'), (102, 1, 'Steel', 'T'), (103, 1, 'Timber', 'T'),
    (201, 2, 'Culvert', 'T'), (202, 2, 'Girder system', 'F');

INSERT INTO abw_sys_unit_category (unit_category_id, unit_category_name) VALUES (1, 'Length'), (2, 'Force'), (3, 'Temperature');
-- A value in a unit times conversion_factor plus conversion_offset is the value in the category's base unit (m, N, deg C).
INSERT INTO abw_sys_unit (unit_id, unit_category_id, unit_name, conversion_factor, conversion_offset) VALUES
    (489, 1, 'ft', 0.3048, 0), (490, 1, 'm', 1, 0), (491, 1, 'in', 0.0254, 0), (492, 1, 'mm', 0.001, 0),
    (501, 2, 'kip', 4448.2216152605, 0), (502, 2, 'kN', 1000, 0),
    (511, 3, 'C', 1, 0), (512, 3, 'F', 0.5555555555555556, -17.777777777777779);
-- Tolerances are in the row's own unit.
INSERT INTO abw_unit_tolerance (unit_tolerance_id, unit_id, tolerance, min_tolerance, max_tolerance) VALUES
    (1, 491, 0.001, 0.0001, 0.01), (2, 492, 0.01, 0.001, 0.1);

INSERT INTO abw_sys_data_dictionary (table_name, attribute_name, data_type, null_allowed_ind, stored_unit_id, si_unit_id, us_unit_id, min_real_value, si_mask, us_mask, min_int_value, string_length) VALUES
    ('abw_sys_database', 'guid', 'String', 'T', NULL, NULL, NULL, NULL, NULL, NULL, NULL, 40),
    ('abw_sys_database', 'database_bridge_exchange_function', 'String', 'T', NULL, NULL, NULL, NULL, NULL, NULL, NULL, 20),
    ('abw_person', 'person_id', 'Int', 'F', NULL, NULL, NULL, NULL, NULL, NULL, 1, NULL),
    ('abw_person', 'username', 'String', 'F', NULL, NULL, NULL, NULL, NULL, NULL, NULL, 64),
    ('abw_unit_tolerance', 'tolerance', 'Double', 'T', NULL, NULL, NULL, 0, '0.0000', '0.00000', NULL, NULL),
    ('abw_unit_tolerance', 'min_tolerance', 'Double', 'T', NULL, NULL, NULL, 0, '0.0000', '0.00000', NULL, NULL),
    ('abw_unit_tolerance', 'max_tolerance', 'Double', 'T', NULL, NULL, NULL, 0, '0.0000', '0.00000', NULL, NULL),
    -- Culvert cell widths are stored in metres and shown in feet (US) or metres (SI).
    ('abw_culvert_def_cell', 'cell_width', 'Double', 'T', 490, 490, 489, 0, '0.000', '0.000', NULL, NULL);
