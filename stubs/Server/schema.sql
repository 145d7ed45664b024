-- Stand-in backend's database, made afresh at each start: the tables and columns that the
-- client's SQL names, and a few rows to try the program with.
create table t_main_waybill (id integer primary key, mwb_num text unique, status integer, out_date text, out_site text, service_type_id integer);
create table t_main_waybill_item (id integer primary key, mwb_id integer, package_num text, waybill_num text, transfer_num text);
create table t_client (id integer primary key, name text, manager_name text, feature text);
create table t_service_type (id integer primary key, name text);
create table t_price (id integer primary key, discount real, customs_fee real, fuel_fee real);
create table t_express_model (id integer primary key, code text unique, name text, service_type_id integer, tracking_network text,
  sorting_id integer, price_list_id integer, multiple_pieces integer, volumetric_method integer, volumetric_weight integer,
  volumetric_ratio real, volumetric_type integer, volumetric_rule text, volumetric_validated integer, support_site text,
  published integer, print_pick integer, position integer, status integer, memo text,
  create_user text, create_date text, modify_user text, modify_date text);
create table t_order_pre (id integer primary key, client_id integer, express_model_code text, cargo_type text, service_type_id integer,
  weight real, des text, pieces integer, waybill_num text, transfer_num text, refer_num text, customs_num text, source text, memo text);
create table t_order (id integer primary key, client_id integer, express_model_code text, cargo_type text, service_type_id integer,
  weight real, des text, pieces integer, waybill_num text, transfer_num text, refer_num text, customs_num text, source text, memo text,
  create_date text);
create table t_config (key text primary key, value text);
create table t_label (id integer primary key, name text, type text);
create table t_order_activity (id integer primary key, status text, waybill_num text, remark text, warehouse text, create_date text);

insert into t_service_type (id, name) values (1, '空运专线'), (2, '海运专线');
insert into t_client (id, name, manager_name, feature) values (1, '示例客户', '张三', null);
insert into t_price (id, discount, customs_fee, fuel_fee) values (1, 0.9, 10, 5);
insert into t_express_model (id, code, name, service_type_id, price_list_id, volumetric_method, volumetric_ratio, print_pick, status, published)
  values (1, 'AIR', '空运标准', 1, 1, 1, 6000, 0, 1, 1),
         (2, 'AIRP', '空运需放行', 1, 1, 1, 6000, 0, 0, 1),
         (3, 'AIRL', '空运打印拣货单', 1, 1, 1, 6000, 1, 1, 1),
         (4, 'SEA', '海运标准', 2, 1, 1, 6000, 0, 1, 1);
insert into t_main_waybill (id, mwb_num, status, out_site, service_type_id)
  values (1, 'MWB001', 1, '深圳', 1), (2, 'MWB002', 2, '深圳', 1), (3, 'MWB003', 0, '深圳', 1), (4, 'MWB004', 1, '上海', 2);
insert into t_order_pre (id, client_id, express_model_code, cargo_type, service_type_id, weight, des, pieces, waybill_num, transfer_num, refer_num, customs_num, source)
  values (1, 1, 'AIR', 'P', 1, 2.5, 'US', 1, 'WB001', null, 'R001', 'C001', 'API'),
         (2, 1, 'AIR', 'P', 1, 1.2, 'US', 1, 'WB002', 'TN002', 'R002', 'C002', 'API'),
         (3, 1, 'AIRP', 'P', 1, 3, 'GB', 1, 'WB003', null, 'R003', 'C003', 'API'),
         (4, 1, 'AIR', 'P', 1, 80, 'DE', 1, 'WB004', null, 'R004', 'C004', 'API'),
         (5, 1, 'AIRL', 'P', 1, 4, 'FR', 1, 'WB005', null, 'R005', 'C005', 'API'),
         (6, 1, 'SEA', 'P', 2, 5, 'AU', 1, 'WB006', null, 'R006', 'C006', 'API');
insert into t_config (key, value) values ('order.max.weight', '30');
insert into t_label (id, name, type) values (1, 'STANDARD', 'ORDER'), (2, 'SIMPLE', 'ORDER');
